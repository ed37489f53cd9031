/*
 * Stores the bibliographic values of one Reference as fields, with properties that return empty
 * string for unset text so callers never read null there. A few values depend on the owning
 * project instead: unset custom fields read the project's configured default, the citation key
 * update type is worked out from engine settings on first read and then cached, and ReservedData
 * prefers the parsed reserved data held on the Reference itself. Clone builds a copy owned by
 * another Reference, and GetChanges compares two records value by value, yielding a descriptor for
 * each difference. Since comparisons run through the properties, an unset field and an empty one
 * count as equal.
 */
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// [Serializable] lets the record be serialized with the runtime's formatters; none of the
    /// fields declared here is excluded from that.
    /// </summary>
    [Serializable]
    internal class ReferenceData : CitaviEntityData
    {
        #region Fields

        /// <summary>
        /// Text fields stay null until assigned; the matching properties turn null into empty
        /// string on read, and Clone copies most of them raw so an unset value stays unset in the
        /// copy.
        /// </summary>
        string _accessDate;
        string _additions;
        string _affiliation;
        string _arxivId;
        string _bibTeXKey;
        string _citationKey;
        /// <summary>
        /// Null means the update type has not been decided yet; the CitationKeyUpdateType getter
        /// fills it on first read and keeps it from then on.
        /// </summary>
        UpdateType? _citationKeyUpdateType;
        string _customField1;
        string _customField2;
        string _customField3;
        string _customField4;
        string _customField5;
        string _customField6;
        string _customField7;
        string _customField8;
        string _customField9;
        string _date;
        string _date2;
        string _doi;
        string _edition;
        bool _hasLabel1;
        bool _hasLabel2;
        Isbn _isbn;
        string _language;
        string _languageCode;
        string _notes;
        string _number;
        string _numberOfVolumes;
        string _onlineAddress;
        string _originalCheckedBy;
        string _originalPublication;
        string _parallelTitle;
        string _placeOfPublication;
        string _pmcId;
        string _price;
        string _pubMedId;
        short _rating;
        /// <summary>
        /// Used only when the owning Reference holds no parsed reserved data; the setter stores
        /// blank text as null.
        /// </summary>
        string _reservedData;
        string _shortTitle;
        UpdateType _shortTitleUpdateType;
        string _sourceOfBibliographicInformation;
        string _specificField1;
        string _specificField2;
        string _specificField3;
        string _specificField4;
        string _specificField5;
        string _specificField6;
        string _specificField7;
        /// <summary>
        /// Null until StaticIds is first read; Clone never shares this list, but copies it or the
        /// parent's list into a new one.
        /// </summary>
        internal List<Guid> _staticIds;
        string _storageMedium;
        string _subtitle;
        string _subtitleTagged;
        string _textLinks;
        string _title;
        string _titleInOtherLanguages;
        string _titleSupplement;
        string _titleSupplementTagged;
        string _titleTagged;
        string _translatedTitle;
        string _uniformTitle;
        string _volume;
        string _year;
        string _yearResolved;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Only hands the owning Reference to the base class; the body sets nothing, so every field
        /// starts as null, false or zero and the citation key update type as undecided.
        /// </summary>
        public ReferenceData(Reference reference) : base(reference)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Each plain text property follows this pattern: the setter stores exactly what it
        /// receives, null included, and the getter turns null into empty string, so reads are never
        /// null.
        /// </summary>
        public string AccessDate { get => _accessDate ?? string.Empty; set => _accessDate = value; }
        public string Additions { get => _additions ?? string.Empty; set => _additions = value; }
        public string Affiliation { get => _affiliation ?? string.Empty; set => _affiliation = value; }
        public string ArxivId { get => _arxivId ?? string.Empty; set => _arxivId = value; }
        public string BibTeXKey { get => _bibTeXKey ?? string.Empty; set => _bibTeXKey = value; }
        public string CitationKey { get => _citationKey ?? string.Empty; set => _citationKey = value; }

        public UpdateType CitationKeyUpdateType
        {
            get
            {
                // Manual only when the engine has BibTeX citation keys enabled and the key
                // templates do not auto-update; Automatic otherwise. For example, enabled with
                // AutoUpdate false gives Manual, while disabled gives Automatic without consulting
                // the key assistant at all, because && stops early. The result is cached, so a
                // later settings change does not alter a value already read; the setter can still
                // overwrite it.
                _citationKeyUpdateType ??= Entity.Project.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled && !Entity.Project.CitationKeyAssistant.KeyTemplates.AutoUpdate ? UpdateType.Manual : UpdateType.Automatic;
                return _citationKeyUpdateType.Value;
            }
            set => _citationKeyUpdateType = value;
        }

        /// <summary>
        /// An unset custom field reads the default configured for it in the project settings,
        /// looked up on every read, so changing that default changes what unset fields show; an
        /// explicit value, even empty string, wins over the default.
        /// </summary>
        public string CustomField1 { get => _customField1 ?? Entity.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField1].DefaultValue; set => _customField1 = value; }
        public string CustomField2 { get => _customField2 ?? Entity.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField2].DefaultValue; set => _customField2 = value; }
        public string CustomField3 { get => _customField3 ?? Entity.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField3].DefaultValue; set => _customField3 = value; }
        public string CustomField4 { get => _customField4 ?? Entity.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField4].DefaultValue; set => _customField4 = value; }
        public string CustomField5 { get => _customField5 ?? Entity.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField5].DefaultValue; set => _customField5 = value; }
        public string CustomField6 { get => _customField6 ?? Entity.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField6].DefaultValue; set => _customField6 = value; }
        public string CustomField7 { get => _customField7 ?? Entity.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField7].DefaultValue; set => _customField7 = value; }
        public string CustomField8 { get => _customField8 ?? Entity.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField8].DefaultValue; set => _customField8 = value; }
        public string CustomField9 { get => _customField9 ?? Entity.Project.ProjectSettings.CustomFields[ReferencePropertyDescriptor.CustomField9].DefaultValue; set => _customField9 = value; }
        public string Date { get => _date ?? string.Empty; set => _date = value; }
        public string Date2 { get => _date2 ?? string.Empty; set => _date2 = value; }
        public string Doi { get => _doi ?? string.Empty; set => _doi = value; }
        public string Edition { get => _edition ?? string.Empty; set => _edition = value; }
        /// <summary>
        /// The booleans and Rating have no unset state: they start false or zero and read back
        /// exactly as stored.
        /// </summary>
        public bool HasLabel1 { get => _hasLabel1; set => _hasLabel1 = value; }
        public bool HasLabel2 { get => _hasLabel2; set => _hasLabel2 = value; }

        /// <summary>
        /// Returned as stored, with no fallback; GetChanges compares it with its own Equals.
        /// </summary>
        public Isbn Isbn { get => _isbn; set => _isbn = value; }

        public string Language { get => _language ?? string.Empty; set => _language = value; }
        public string LanguageCode { get => _languageCode ?? string.Empty; set => _languageCode = value; }
        public string Notes { get => _notes ?? string.Empty; set => _notes = value; }
        public string Number { get => _number ?? string.Empty; set => _number = value; }
        public string NumberOfVolumes { get => _numberOfVolumes ?? string.Empty; set => _numberOfVolumes = value; }
        public string OnlineAddress { get => _onlineAddress ?? string.Empty; set => _onlineAddress = value; }
        public string OriginalCheckedBy { get => _originalCheckedBy ?? string.Empty; set => _originalCheckedBy = value; }
        public string OriginalPublication { get => _originalPublication ?? string.Empty; set => _originalPublication = value; }

        /// <summary>
        /// PageCount and PageRange are auto-properties without a named backing field, so Clone
        /// copies them through the properties.
        /// </summary>
        public PageCount PageCount { get; set; }

        public PageRange PageRange { get; set; }

        public string ParallelTitle { get => _parallelTitle ?? string.Empty; set => _parallelTitle = value; }
        public string PlaceOfPublication { get => _placeOfPublication ?? string.Empty; set => _placeOfPublication = value; }
        public string PmcId { get => _pmcId ?? string.Empty; set => _pmcId = value; }
        public string Price { get => _price ?? string.Empty; set => _price = value; }
        public string PubMedId { get => _pubMedId ?? string.Empty; set => _pubMedId = value; }
        public short Rating { get => _rating; set => _rating = value; }

        public string ReservedData
        {
            get
            {
                Reference reference = (Reference)Entity;
                // When the Reference holds parsed reserved data, that data is serialized with
                // SaveToString on every read and the stored string is ignored. Otherwise the
                // stored string comes back, which may be null, as this property has no
                // empty-string fallback. The cast throws if Entity is not a Reference.
                return reference._reservedData is not null ? reference._reservedData.SaveToString() : _reservedData;
            }
            set
            {
                // Blank input, such as empty or whitespace-only text, is stored as null, so it
                // reads back as null rather than as the blank text.
                if (string.IsNullOrWhiteSpace(value))
                    value = null;
                _reservedData = value;
            }
        }

        public string ShortTitle { get => _shortTitle ?? string.Empty; set => _shortTitle = value; }
        /// <summary>
        /// Unlike CitationKeyUpdateType, this value is not computed: it holds the enum's default
        /// until set.
        /// </summary>
        public UpdateType ShortTitleUpdateType { get => _shortTitleUpdateType; set => _shortTitleUpdateType = value; }
        public string SourceOfBibliographicInformation { get => _sourceOfBibliographicInformation ?? string.Empty; set => _sourceOfBibliographicInformation = value; }
        public string SpecificField1 { get => _specificField1 ?? string.Empty; set => _specificField1 = value; }
        public string SpecificField2 { get => _specificField2 ?? string.Empty; set => _specificField2 = value; }
        public string SpecificField3 { get => _specificField3 ?? string.Empty; set => _specificField3 = value; }
        public string SpecificField4 { get => _specificField4 ?? string.Empty; set => _specificField4 = value; }
        public string SpecificField5 { get => _specificField5 ?? string.Empty; set => _specificField5 = value; }
        public string SpecificField6 { get => _specificField6 ?? string.Empty; set => _specificField6 = value; }
        public string SpecificField7 { get => _specificField7 ?? string.Empty; set => _specificField7 = value; }
        /// <summary>
        /// LazyInitializer creates an empty list on first read and stores it in _staticIds, so
        /// callers always get a list they can add to, and later reads return that same list.
        /// </summary>
        public List<Guid> StaticIds => LazyInitializer.EnsureInitialized(ref _staticIds);
        public string StorageMedium { get => _storageMedium ?? string.Empty; set => _storageMedium = value; }
        public string Subtitle { get => _subtitle ?? string.Empty; set => _subtitle = value; }
        public string SubtitleTagged { get => _subtitleTagged ?? string.Empty; set => _subtitleTagged = value; }
        public string TextLinks { get => _textLinks ?? string.Empty; set => _textLinks = value; }
        public string Title { get => _title ?? string.Empty; set => _title = value; }
        public string TitleInOtherLanguages { get => _titleInOtherLanguages ?? string.Empty; set => _titleInOtherLanguages = value; }
        public string TitleSupplement { get => _titleSupplement ?? string.Empty; set => _titleSupplement = value; }
        public string TitleSupplementTagged { get => _titleSupplementTagged ?? string.Empty; set => _titleSupplementTagged = value; }
        public string TitleTagged { get => _titleTagged ?? string.Empty; set => _titleTagged = value; }
        public string TranslatedTitle { get => _translatedTitle ?? string.Empty; set => _translatedTitle = value; }
        public string UniformTitle { get => _uniformTitle ?? string.Empty; set => _uniformTitle = value; }
        public string Volume { get => _volume ?? string.Empty; set => _volume = value; }
        public string Year { get => _year ?? string.Empty; set => _year = value; }
        public string YearResolved { get => _yearResolved ?? string.Empty; set => _yearResolved = value; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds a new record owned by parent with the same values. Most fields are copied raw, so
        /// unset values stay unset and unset custom fields will read the defaults through the
        /// copy's own project. Only the static ID list is copied into a new list. Notes, PageCount,
        /// PageRange, ReservedData and TextLinks are copied through their properties instead.
        /// </summary>
        public ReferenceData Clone(Reference parent)
        {
            ReferenceData referenceData = new ReferenceData(parent);
            referenceData._accessDate = _accessDate;
            referenceData._additions = _additions;
            referenceData._affiliation = _affiliation;
            referenceData._arxivId = _arxivId;
            referenceData._bibTeXKey = _bibTeXKey;
            referenceData._citationKey = _citationKey;
            // Copied raw, so an undecided update type stays undecided and the copy decides it from
            // its own project on first read.
            referenceData._citationKeyUpdateType = _citationKeyUpdateType;
            referenceData._customField1 = _customField1;
            referenceData._customField2 = _customField2;
            referenceData._customField3 = _customField3;
            referenceData._customField4 = _customField4;
            referenceData._customField5 = _customField5;
            referenceData._customField6 = _customField6;
            referenceData._customField7 = _customField7;
            referenceData._customField8 = _customField8;
            referenceData._customField9 = _customField9;
            referenceData._date = _date;
            referenceData._date2 = _date2;
            referenceData._doi = _doi;
            referenceData._edition = _edition;
            referenceData._hasLabel1 = _hasLabel1;
            referenceData._hasLabel2 = _hasLabel2;
            referenceData._isbn = _isbn;
            referenceData._language = _language;
            referenceData._languageCode = _languageCode;
            // Copied through the property, so a null Notes arrives in the copy as empty string;
            // GetChanges treats both alike.
            referenceData.Notes = Notes;
            referenceData._number = _number;
            referenceData._numberOfVolumes = _numberOfVolumes;
            referenceData._onlineAddress = _onlineAddress;
            referenceData._originalCheckedBy = _originalCheckedBy;
            referenceData._originalPublication = _originalPublication;
            referenceData.PageCount = PageCount;
            referenceData.PageRange = PageRange;
            referenceData._parallelTitle = _parallelTitle;
            referenceData._placeOfPublication = _placeOfPublication;
            referenceData._pmcId = _pmcId;
            referenceData._price = _price;
            referenceData._pubMedId = _pubMedId;
            referenceData._rating = _rating;
            // The getter returns this record's Reference's parsed reserved data serialized, if
            // any, or else the stored string; the setter then keeps that as the copy's own string,
            // with blank becoming null.
            referenceData.ReservedData = ReservedData;
            referenceData._shortTitle = _shortTitle;
            referenceData._shortTitleUpdateType = _shortTitleUpdateType;
            referenceData._sourceOfBibliographicInformation = _sourceOfBibliographicInformation;
            referenceData._specificField1 = _specificField1;
            referenceData._specificField2 = _specificField2;
            referenceData._specificField3 = _specificField3;
            referenceData._specificField4 = _specificField4;
            referenceData._specificField5 = _specificField5;
            referenceData._specificField6 = _specificField6;
            referenceData._specificField7 = _specificField7;

            // A bound parent with value data supplies the IDs itself rather than this record. Its
            // list must hold at least one ID: a null or empty list throws instead of producing a
            // copy without IDs.
            if (parent._valueData != null
                && parent.IsBound)
            {
                var staticIds = parent._valueData._staticIds;
                if (staticIds is null || !staticIds.Any())
                    throw new Exception("Error while cloning ReferenceData for a bound entity. Parent._valueData._staticIds are missing.");

                // A fresh list, so adding to the copy's IDs does not change the parent's value
                // data.
                referenceData._staticIds = new List<Guid>(parent._valueData._staticIds);
            }
            else
            {
                // Otherwise this record's IDs are copied into a new list, or left null if this
                // record has none yet.
                referenceData._staticIds = _staticIds != null ? new List<Guid>(_staticIds) : null;
            }

            referenceData._storageMedium = _storageMedium;
            referenceData._subtitle = _subtitle;
            referenceData._subtitleTagged = _subtitleTagged;
            // Copied through the property, so a null TextLinks becomes empty string in the copy.
            referenceData.TextLinks = TextLinks;
            referenceData._title = _title;
            referenceData._titleInOtherLanguages = _titleInOtherLanguages;
            referenceData._titleSupplement = _titleSupplement;
            referenceData._titleSupplementTagged = _titleSupplementTagged;
            referenceData._titleTagged = _titleTagged;
            referenceData._translatedTitle = _translatedTitle;
            referenceData._uniformTitle = _uniformTitle;
            referenceData._volume = _volume;
            referenceData._year = _year;
            return referenceData;
        }

        /// <summary>
        /// Compares this record with other and yields the descriptor of each value that differs, in
        /// the order of the checks below. It is an iterator, so nothing is compared until the
        /// result is enumerated, and other must be non-null by then. Text uses ordinal comparison
        /// on the property values, so case counts ("Title" versus "title" differs), while null and
        /// empty string count as equal.
        /// </summary>
        public IEnumerable<ReferencePropertyDescriptor> GetChanges(ReferenceData other)
        {
            // Each check reads the properties, not the fields, so fallbacks apply to both sides;
            // for example, _accessDate null on one record and "" on the other yields nothing.
            if (!AccessDate.Equals(other.AccessDate, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.AccessDate;

            if (!Additions.Equals(other.Additions, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.Additions;

            if (!Affiliation.Equals(other.Affiliation, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.Affiliation;

            if (!ArxivId.Equals(other.ArxivId, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.ArxivId;

            if (!BibTeXKey.Equals(other.BibTeXKey, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.BibTeXKey;

            // Custom fields compare their effective values, so an unset field equals one
            // explicitly set to the project default.
            if (!CustomField1.Equals(other.CustomField1, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.CustomField1;

            if (!CustomField2.Equals(other.CustomField2, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.CustomField2;

            if (!CustomField3.Equals(other.CustomField3, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.CustomField3;

            if (!CustomField4.Equals(other.CustomField4, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.CustomField4;

            if (!CustomField5.Equals(other.CustomField5, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.CustomField5;

            if (!CustomField6.Equals(other.CustomField6, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.CustomField6;

            if (!CustomField7.Equals(other.CustomField7, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.CustomField7;

            if (!CustomField8.Equals(other.CustomField8, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.CustomField8;

            if (!CustomField9.Equals(other.CustomField9, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.CustomField9;

            if (!Date.Equals(other.Date, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.Date;

            if (!Date2.Equals(other.Date2, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.Date2;

            if (!Doi.Equals(other.Doi, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.Doi;

            if (!Edition.Equals(other.Edition, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.Edition;

            // Non-text values are compared directly with != or their own Equals, without the
            // string rules above.
            if (HasLabel1 != other.HasLabel1)
                yield return ReferencePropertyDescriptor.HasLabel1;

            if (HasLabel2 != other.HasLabel2)
                yield return ReferencePropertyDescriptor.HasLabel2;

            if (!Isbn.Equals(other.Isbn))
                yield return ReferencePropertyDescriptor.Isbn;

            if (!Language.Equals(other.Language, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.Language;

            if (!LanguageCode.Equals(other.LanguageCode, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.LanguageCode;

            if (!Notes.Equals(other.Notes, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.Notes;

            if (!Number.Equals(other.Number, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.Number;

            if (!NumberOfVolumes.Equals(other.NumberOfVolumes, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.NumberOfVolumes;

            if (!OnlineAddress.Equals(other.OnlineAddress, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.OnlineAddress;

            if (!OriginalCheckedBy.Equals(other.OriginalCheckedBy, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.OriginalCheckedBy;

            if (!OriginalPublication.Equals(other.OriginalPublication, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.OriginalPublication;

            // PageCount and PageRange use their own != operators.
            if (PageCount != other.PageCount)
                yield return ReferencePropertyDescriptor.PageCount;

            if (PageRange != other.PageRange)
                yield return ReferencePropertyDescriptor.PageRange;

            if (!ParallelTitle.Equals(other.ParallelTitle, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.ParallelTitle;

            if (!PlaceOfPublication.Equals(other.PlaceOfPublication, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.PlaceOfPublication;

            if (!PmcId.Equals(other.PmcId, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.PmcId;

            if (!Price.Equals(other.Price, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.Price;

            if (!PubMedId.Equals(other.PubMedId, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.PubMedId;

            if (Rating != other.Rating)
                yield return ReferencePropertyDescriptor.Rating;

            // The yielded order follows this sequence of checks, not the alphabetical order of the
            // property names.
            if (!TextLinks.Equals(other.TextLinks, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.TextLinks;

            if (!ShortTitle.Equals(other.ShortTitle, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.ShortTitle;

            // ShortTitleUpdateType compares the stored enum values; unlike CitationKeyUpdateType
            // below, it has no computed default.
            if (!ShortTitleUpdateType.Equals(other.ShortTitleUpdateType))
                yield return ReferencePropertyDescriptor.ShortTitleUpdateType;

            if (!SpecificField1.Equals(other.SpecificField1, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.SpecificField1;

            if (!SpecificField2.Equals(other.SpecificField2, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.SpecificField2;

            if (!SpecificField3.Equals(other.SpecificField3, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.SpecificField3;

            if (!SpecificField4.Equals(other.SpecificField4, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.SpecificField4;

            if (!SpecificField5.Equals(other.SpecificField5, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.SpecificField5;

            if (!SpecificField6.Equals(other.SpecificField6, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.SpecificField6;

            if (!SpecificField7.Equals(other.SpecificField7, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.SpecificField7;

            if (!StorageMedium.Equals(other.StorageMedium, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.StorageMedium;

            if (!Subtitle.Equals(other.Subtitle, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.Subtitle;

            if (!SubtitleTagged.Equals(other.SubtitleTagged, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.SubtitleTagged;

            if (!Title.Equals(other.Title, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.Title;

            if (!TitleTagged.Equals(other.TitleTagged, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.TitleTagged;

            if (!TitleInOtherLanguages.Equals(other.TitleInOtherLanguages, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.TitleInOtherLanguages;

            if (!SourceOfBibliographicInformation.Equals(other.SourceOfBibliographicInformation, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.SourceOfBibliographicInformation;

            if (!TitleSupplement.Equals(other.TitleSupplement, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.TitleSupplement;

            if (!TitleSupplementTagged.Equals(other.TitleSupplementTagged, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.TitleSupplementTagged;

            // CitationKey compares normalized text like the other strings, so one key cleared to
            // null and another cleared to empty count as unchanged.
            if (!CitationKey.Equals(other.CitationKey, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.CitationKey;

            // Reading CitationKeyUpdateType decides and caches it on either record that has not
            // yet decided, so enumerating the changes can set that field on both records and needs
            // both owning projects reachable.
            if (!CitationKeyUpdateType.Equals(other.CitationKeyUpdateType))
                yield return ReferencePropertyDescriptor.CitationKeyUpdateType;

            if (!TranslatedTitle.Equals(other.TranslatedTitle, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.TranslatedTitle;

            if (!UniformTitle.Equals(other.UniformTitle, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.UniformTitle;

            if (!Volume.Equals(other.Volume, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.Volume;

            if (!Year.Equals(other.Year, StringComparison.Ordinal))
                yield return ReferencePropertyDescriptor.Year;
        }

        #endregion Methods
    }
}
