/*
 * Holds the data-exchange preferences of a settings store. Plain flags and strings pass straight
 * through the base class's GetValue and SetValue. Seven transformer favorite lists and one
 * bookstore list are cached in fields, seeded with defaults from code or localized resources when
 * empty, and then changed in place. Public helpers add, insert, check, remove and reset favorites
 * by Guid, and several of them flag the stored property dirty and raise a property change after an
 * in-place edit. LoadC4Settings reads an older XML layout element by element and pours its values
 * into these same properties, so favorite lists loaded there replace whatever the getters seeded.
 */
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Properties;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Settings
{
    /// <summary>
    /// Each favorite list property follows one pattern. The getter loads the stored list once into
    /// its field and fills in defaults if it is empty. The private setter runs Validate and then
    /// either copies into the cached list or replaces it. The getters therefore hand out one shared
    /// instance that callers change directly.
    /// </summary>
    [CitaviSettings(CloudSync = true)]
    public class DataExchangeSettings : CitaviSettingsBase
    {
        #region Private Fields

        /// <summary>
        /// Caches for the list-valued properties. A null field means the stored value has not been
        /// read yet. Once a getter fills it, every later read returns the same instance, so changes
        /// made through the returned list are seen by every holder of it.
        /// </summary>
        private List<DataExchangeFavorite> _applicationTransformerFavorites;
        private List<DataExchangeFavorite> _bibliographyTransformerFavorites;
        private List<DataExchangeFavorite> _bookstoreFavorites;
        private List<DataExchangeFavorite> _exportTransformerFavorites;
        private List<DataExchangeFavorite> _onlineTransformerFavorites;
        private List<DataExchangeFavorite> _onlineTransformerIsbnFavorites;
        private List<DataExchangeFavorite> _onlineTransformerLookupLocationsFavorites;
        private OpenUrl _openUrl;
        private ReferenceIdentifierDownloadBehaviour _referenceIdentifierDownloadBehaviour;
        private List<DataExchangeProperty> _savedDataExchangeProperties;
        private List<DataExchangeFavorite> _textTransformerFavorites;

        #endregion Private Fields

        #region Internal Constructors

        /// <summary>
        /// The provider is handed to the base class, and the engine is kept in the private Engine
        /// property.
        /// </summary>
        internal DataExchangeSettings(CitaviEngine engine, CitaviSettingsProvider provider) : base(provider)
        {
            Engine = engine;
        }

        #endregion Internal Constructors

        #region Public Properties

        /// <summary>
        /// Stored flags like this one keep no field: each read and write goes through the base
        /// store, and the DefaultValue attribute declares the default for the setting.
        /// </summary>
        [DataMember]
        [DefaultValue(true)]
        public bool AutoDownloadCover
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        [DataMember]
        [DefaultValue(true)]
        public bool AssociateImportFileExtensions
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// On first read the stored list is loaded, and an empty list is replaced by the built-in
        /// Application defaults. A non-empty list only gets the ZoteroApiTransformerId and
        /// MendeleyApiTransformerId entries appended, at the end, when either is missing. A stored
        /// list that lacks them therefore still offers them.
        /// </summary>
        [DataMember]
        public List<DataExchangeFavorite> ApplicationTransformerFavorites
        {
            get
            {
                if (_applicationTransformerFavorites == null)
                {
                    _applicationTransformerFavorites = GetValueOrCreateInstance<List<DataExchangeFavorite>>();

                    if (!_applicationTransformerFavorites.Any())
                    {
                        ResetTransformerFavorites(TransformerFavoriteType.Application, _applicationTransformerFavorites);
                    }
                    else
                    {
                        if (!_applicationTransformerFavorites.Any(f => f.Id == Transformer.ZoteroApiTransformerId))
                        {
                            _applicationTransformerFavorites.Add(new DataExchangeFavorite()
                            {
                                Id = Transformer.ZoteroApiTransformerId
                            });
                        }

                        if (!_applicationTransformerFavorites.Any(f => f.Id == Transformer.MendeleyApiTransformerId))
                        {
                            _applicationTransformerFavorites.Add(new DataExchangeFavorite()
                            {
                                Id = Transformer.MendeleyApiTransformerId
                            });
                        }
                    }
                }

                // This runs on every read, not just the first: the MendeleyApiTransformerId entry
                // is moved to sit right after the MendeleyTransfromerId entry when both exist.
                // Example: [X, Api, Y, BibTeX] gives bibtexIndex 3 and apiIndex 1. Removing index
                // 1 leaves [X, Y, BibTeX], BibTeX shifts to index 2, and inserting at 3 gives [X,
                // Y, BibTeX, Api]. The moved entry is a new object carrying only the Id, so the
                // old entry's Name and Checked values are not carried over.
                Guid mendeleyApiId = Transformer.MendeleyApiTransformerId;
                Guid mendeleyBibTexId = Transformer.MendeleyTransfromerId;

                int bibtexIndex = _applicationTransformerFavorites.FindIndex(f => f.Id == mendeleyBibTexId);
                int apiIndex = _applicationTransformerFavorites.FindIndex(f => f.Id == mendeleyApiId);

                if (bibtexIndex >= 0 && apiIndex >= 0 && apiIndex != bibtexIndex + 1)
                {
                    _applicationTransformerFavorites.RemoveAt(apiIndex);

                    // Removing an entry that sits before the BibTeX one shifts BibTeX left by one,
                    // and without this decrement the insert would land one slot too far. In
                    // [BibTeX, X, Api] nothing shifts: removing index 2 and inserting at 1 gives
                    // [BibTeX, Api, X].
                    if (apiIndex < bibtexIndex)
                    {
                        bibtexIndex--;
                    }

                    _applicationTransformerFavorites.Insert(bibtexIndex + 1, new DataExchangeFavorite()
                    {
                        Id = mendeleyApiId
                    });
                }

                return _applicationTransformerFavorites;
            }
            // Validate drops nameless duplicates first. When a list is already cached and the new
            // one is not null, its contents are copied into the cached instance and the setter
            // returns. That keeps outside references to the list current, and SetValue is not
            // reached on that path. Otherwise the field is replaced and the value is stored.
            private set
            {
                Validate(value);

                if (_applicationTransformerFavorites != null && value != null)
                {
                    _applicationTransformerFavorites.Clear();
                    _applicationTransformerFavorites.AddRange(value);
                    return;
                }

                _applicationTransformerFavorites = value;
                SetValue(value);
            }
        }

        /// <summary>
        /// Same lazy load as the other favorite lists. An empty stored list is seeded with the
        /// Bibliography defaults, and those entries all start checked.
        /// </summary>
        [DataMember]
        public List<DataExchangeFavorite> BibliographyTransformerFavorites
        {
            get
            {
                if (_bibliographyTransformerFavorites == null)
                {
                    _bibliographyTransformerFavorites = GetValueOrCreateInstance<List<DataExchangeFavorite>>();

                    if (!_bibliographyTransformerFavorites.Any())
                    {
                        ResetTransformerFavorites(TransformerFavoriteType.Bibliography, _bibliographyTransformerFavorites);
                    }
                }

                return _bibliographyTransformerFavorites;
            }
            // Same copy-into-cache rule as the ApplicationTransformerFavorites setter: with a
            // cached list and a non-null value, only the contents change.
            private set
            {
                Validate(value);

                if (_bibliographyTransformerFavorites != null && value != null)
                {
                    _bibliographyTransformerFavorites.Clear();
                    _bibliographyTransformerFavorites.AddRange(value);
                    return;
                }

                _bibliographyTransformerFavorites = value;
                SetValue(value);
            }
        }

        /// <summary>
        /// Not cached in a field. LoadC4Settings stores a new instance here and then calls Load on
        /// whatever this getter returns.
        /// </summary>
        [DataMember]
        public TransformerBibTeXExportSettings BibTeXExportSettings
        {
            get { return GetValue<TransformerBibTeXExportSettings>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Bookstore entries carry a Name as well as the Id. An empty stored list is refilled from
        /// the localized bookstore resource through ResetBookstoreFavorites.
        /// </summary>
        [DataMember]
        public List<DataExchangeFavorite> BookstoreFavorites
        {
            get
            {
                if (_bookstoreFavorites == null)
                {
                    _bookstoreFavorites = GetValueOrCreateInstance<List<DataExchangeFavorite>>();

                    if (!_bookstoreFavorites.Any())
                    {
                        ResetBookstoreFavorites(_bookstoreFavorites);
                    }
                }

                return _bookstoreFavorites;
            }
            private set
            {
                Validate(value);

                if (_bookstoreFavorites != null && value != null)
                {
                    _bookstoreFavorites.Clear();
                    _bookstoreFavorites.AddRange(value);
                    return;
                }

                _bookstoreFavorites = value;
                SetValue(value);
            }
        }

        /// <summary>
        /// Each read builds a new list with the same seeding code the getters use, without touching
        /// the stored favorites. Callers can compare against the defaults or copy them, and changes
        /// to the returned list affect nothing else.
        /// </summary>
        internal IEnumerable<DataExchangeFavorite> DefaultBookstoreFavorites
        {
            get
            {
                var list = new List<DataExchangeFavorite>();
                ResetBookstoreFavorites(list);

                return list;
            }
        }

        /// <summary>
        /// These defaults come from a localized resource, and entries that are empty or do not
        /// parse as a Guid are dropped. The result can be empty if the resource holds no valid ids.
        /// </summary>
        internal IEnumerable<DataExchangeFavorite> DefaultOnlineTransformerIsbnFavorites
        {
            get
            {
                var list = new List<DataExchangeFavorite>();
                ResetTransformerFavorites(TransformerFavoriteType.Online_Isbn, list);

                return list;
            }
        }

        internal IEnumerable<DataExchangeFavorite> DefaultOnlineTransformerLookupLocationsFavorites
        {
            get
            {
                var list = new List<DataExchangeFavorite>();
                ResetTransformerFavorites(TransformerFavoriteType.Online_Location, list);

                return list;
            }
        }

        internal IEnumerable<DataExchangeFavorite> DefaultOnlineTransformerFavorites
        {
            get
            {
                var list = new List<DataExchangeFavorite>();
                ResetTransformerFavorites(TransformerFavoriteType.Online, list);

                return list;
            }
        }

        internal IEnumerable<DataExchangeFavorite> DefaulTextTransformerFavorites
        {
            get
            {
                var list = new List<DataExchangeFavorite>();
                ResetTransformerFavorites(TransformerFavoriteType.Text, list);

                return list;
            }
        }

        internal IEnumerable<DataExchangeFavorite> DefaulExportTransformerFavorites
        {
            get
            {
                var list = new List<DataExchangeFavorite>();
                ResetTransformerFavorites(TransformerFavoriteType.Export, list);

                return list;
            }
        }

        [DataMember]
        [DefaultValue(true)]
        public bool DownloadKeywords
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        [DataMember]
        [DefaultValue(false)]
        public bool DownloadFullText
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        [DataMember]
        [DefaultValue(true)]
        public bool DownloadLocations
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        private CitaviEngine Engine { get; set; }

        /// <summary>
        /// An empty stored list is seeded with the fixed Export defaults. Export is one of the
        /// single-choice types in MarkTransformerFavoriteAsChecked, so at most one entry is checked
        /// after that method runs.
        /// </summary>
        [DataMember]
        public List<DataExchangeFavorite> ExportTransformerFavorites
        {
            get
            {
                if (_exportTransformerFavorites == null)
                {
                    _exportTransformerFavorites = GetValueOrCreateInstance<List<DataExchangeFavorite>>();

                    if (!_exportTransformerFavorites.Any())
                    {
                        ResetTransformerFavorites(TransformerFavoriteType.Export, _exportTransformerFavorites);
                    }
                }

                return _exportTransformerFavorites;
            }
            private set
            {
                Validate(value);

                if (_exportTransformerFavorites != null && value != null)
                {
                    _exportTransformerFavorites.Clear();
                    _exportTransformerFavorites.AddRange(value);
                    return;
                }

                _exportTransformerFavorites = value;
                SetValue(value);
            }
        }

        [DataMember]
        public string EZProxyUrl
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        [DataMember]
        public bool IsbnDownloadKeywords
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        [DataMember]
        public bool IsbnDownloadLocations
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        [DataMember]
        internal int LastHunterUpdateCheckRecordVersion
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        [DataMember]
        [DefaultValue(true)]
        public bool LookupLocationsCreateDummy
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        [DataMember]
        [DefaultValue(true)]
        public bool LookupLocationsStopAfterFirstHit
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Not cached in a field: each read asks the store again, creating an instance when none
        /// exists. LoadC4Settings adds loaded credentials through this getter.
        /// </summary>
        [DataMember]
        public OnlineRequestCredentialCollection OnlineRequestCredentials
        {
            get { return GetValueOrCreateInstance<OnlineRequestCredentialCollection>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Seeded from the localized OnlineTransformerFavorites resource when empty. The
        /// Bibliography defaults also draw on that resource, but the seeding here does not set
        /// Checked on these entries.
        /// </summary>
        [DataMember]
        public List<DataExchangeFavorite> OnlineTransformerFavorites
        {
            get
            {
                if (_onlineTransformerFavorites == null)
                {
                    _onlineTransformerFavorites = GetValueOrCreateInstance<List<DataExchangeFavorite>>();

                    if (!_onlineTransformerFavorites.Any())
                    {
                        ResetTransformerFavorites(TransformerFavoriteType.Online, _onlineTransformerFavorites);
                    }
                }

                return _onlineTransformerFavorites;
            }
            private set
            {
                Validate(value);

                if (_onlineTransformerFavorites != null && value != null)
                {
                    _onlineTransformerFavorites.Clear();
                    _onlineTransformerFavorites.AddRange(value);
                    return;
                }

                _onlineTransformerFavorites = value;
                SetValue(value);
            }
        }

        /// <summary>
        /// Seeded from the localized ISBN resource when empty. LoadC4Settings can refill it from
        /// either an OnlineTransformerIsbn child of TransformerFavorites or a flat IsbnFavorites
        /// element.
        /// </summary>
        [DataMember]
        public List<DataExchangeFavorite> OnlineTransformerIsbnFavorites
        {
            get
            {
                if (_onlineTransformerIsbnFavorites == null)
                {
                    _onlineTransformerIsbnFavorites = GetValueOrCreateInstance<List<DataExchangeFavorite>>();

                    if (!_onlineTransformerIsbnFavorites.Any())
                    {
                        ResetTransformerFavorites(TransformerFavoriteType.Online_Isbn, _onlineTransformerIsbnFavorites);
                    }
                }

                return _onlineTransformerIsbnFavorites;
            }
            private set
            {
                Validate(value);

                if (_onlineTransformerIsbnFavorites != null && value != null)
                {
                    _onlineTransformerIsbnFavorites.Clear();
                    _onlineTransformerIsbnFavorites.AddRange(value);
                    return;
                }

                _onlineTransformerIsbnFavorites = value;
                SetValue(value);
            }
        }

        /// <summary>
        /// Seeded from the localized lookup-locations resource when empty. LoadC4Settings can
        /// refill it from either an OnlineTransformerLookupLocations child or a flat
        /// LookupLocationsFavorites element.
        /// </summary>
        [DataMember]
        public List<DataExchangeFavorite> OnlineTransformerLookupLocationsFavorites
        {
            get
            {
                if (_onlineTransformerLookupLocationsFavorites == null)
                {
                    _onlineTransformerLookupLocationsFavorites = GetValueOrCreateInstance<List<DataExchangeFavorite>>();

                    if (!_onlineTransformerLookupLocationsFavorites.Any())
                    {
                        ResetTransformerFavorites(TransformerFavoriteType.Online_Location, _onlineTransformerLookupLocationsFavorites);
                    }
                }

                return _onlineTransformerLookupLocationsFavorites;
            }
            private set
            {
                Validate(value);

                if (_onlineTransformerLookupLocationsFavorites != null && value != null)
                {
                    _onlineTransformerLookupLocationsFavorites.Clear();
                    _onlineTransformerLookupLocationsFavorites.AddRange(value);
                    return;
                }

                _onlineTransformerLookupLocationsFavorites = value;
                SetValue(value);
            }
        }

        /// <summary>
        /// Cached lazily like the favorite lists. The setter both replaces the cache and stores the
        /// value, so a later read returns the object just assigned.
        /// </summary>
        [DataMember]
        public OpenUrl OpenUrl
        {
            get { return _openUrl ?? (_openUrl = GetValueOrCreateInstance<OpenUrl>()); }
            set
            {
                _openUrl = value;
                SetValue(value);
            }
        }

        [DataMember]
        [DefaultValue(true)]
        public bool PdfExportUpdateMetadata
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        [DataMember]
        public string PdfExportFolder
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Unlike its neighbours this is a plain auto-property with no DataMember attribute. Its
        /// value lives only on this object and does not go through GetValue or SetValue.
        /// </summary>
        public AttachmentNaming PdfImportAttachmentNaming { get; set; }

        [DataMember]
        [DefaultValue(ReferenceIdentifierDownloadBehaviour.FillUp)]
        public ReferenceIdentifierDownloadBehaviour ReferenceIdentifierDownloadBehaviour
        {
            get
            {
                // The getter also caches the value read; the setter compares against that cache.
                // The setter reads the stored value first and only writes when the new value
                // differs from it.
                _referenceIdentifierDownloadBehaviour = GetValue<ReferenceIdentifierDownloadBehaviour>();
                return _referenceIdentifierDownloadBehaviour;
            }
            set
            {
                if (ReferenceIdentifierDownloadBehaviour == value) return;
                SetValue(value);
            }
        }

        [DataMember]
        public bool RemoveProjectDuplictes
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Loaded once into its field and never seeded with defaults. LoadC4Settings appends to
        /// this cached list, so entries read from XML are added to any already stored.
        /// </summary>
        [DataMember]
        public List<DataExchangeProperty> SavedDataExchangeProperties
        {
            get
            {
                if (_savedDataExchangeProperties == null)
                {
                    _savedDataExchangeProperties = GetValueOrCreateInstance<List<DataExchangeProperty>>();
                }

                return _savedDataExchangeProperties;
            }
            private set { SetValue(value); }
        }

        /// <summary>
        /// An empty stored list is seeded with the fixed Text defaults. Text is single-choice in
        /// MarkTransformerFavoriteAsChecked, like Application and Export.
        /// </summary>
        [DataMember]
        public List<DataExchangeFavorite> TextTransformerFavorites
        {
            get
            {
                if (_textTransformerFavorites == null)
                {
                    _textTransformerFavorites = GetValueOrCreateInstance<List<DataExchangeFavorite>>();

                    if (!_textTransformerFavorites.Any())
                    {
                        ResetTransformerFavorites(TransformerFavoriteType.Text, _textTransformerFavorites);
                    }
                }

                return _textTransformerFavorites;
            }
            private set
            {
                Validate(value);

                if (_textTransformerFavorites != null && value != null)
                {
                    _textTransformerFavorites.Clear();
                    _textTransformerFavorites.AddRange(value);
                    return;
                }

                _textTransformerFavorites = value;
                SetValue(value);
            }
        }

        [DataMember]
        [CitaviSettingsProperty(DesktopOnly = true)]
        public CitaviWebProxy WebProxy
        {
            get
            {
                // As we are running UnitTests, the AdminSettings are not initialized.
                // Therefore they are always false.
                // So if we are a Unit Test we do not create a WebProxy.
                if (StringComparer.OrdinalIgnoreCase.Equals(ConfigurationManager.AppSettings["HostingEnvironment"], "UnitTest"))
                {
                    return null;
                }

                // An administrator-supplied proxy takes priority: while AdminSettings.WebProxy is
                // set, reads return it and the user's stored proxy is never reached.
                if (null != AdminSettings.WebProxy)
                {
                    return AdminSettings.WebProxy;
                }

                return GetValueOrCreateInstance<CitaviWebProxy>();
            }
            set
            {
                // As we are running UnitTests, the AdminSettings are not initialized.
                // Therefore they are always false.
                // So If we are a Unit Test we do not overwrite the WebProxy (which is always null).
                if (StringComparer.OrdinalIgnoreCase.Equals(ConfigurationManager.AppSettings["HostingEnvironment"], "UnitTest"))
                {
                    return;
                }

                // Writes are dropped while the admin proxy is set, in line with the getter, which
                // would hide any stored value in that state.
                if (null != AdminSettings.WebProxy)
                {
                    return;
                }

                SetValue(value);
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// The string overloads here and below parse with the Guid constructor. It throws
        /// FormatException for text that is not a Guid and ArgumentNullException for null.
        /// </summary>
        public void AddBookstoreFavorite(string id, string name)
        {
            AddBookstoreFavorite(new Guid(id), name);
        }

        /// <summary>
        /// Duplicate ids are ignored, so the first Name given for an id is kept. A new entry goes
        /// to the end of the cached bookstore list.
        /// </summary>
        public void AddBookstoreFavorite(Guid id, string name)
        {
            if (BookstoreFavorites.Exists(item => item.Id == id)) return;
            BookstoreFavorites.Add(new DataExchangeFavorite() { Id = id, Name = name });
        }

        public void AddTransformerFavorite(TransformerFavoriteType favoriteType, string id)
        {
            AddTransformerFavorite(favoriteType, new Guid(id));
        }

        /// <summary>
        /// Appends to the live list returned by GetTransformerFavorites and leaves existing entries
        /// where they are. A second add of the same id does nothing and raises no change. Because
        /// the list is changed in place rather than through a setter, MarkTransformerFavoritesDirty
        /// is what flags the change.
        /// </summary>
        public void AddTransformerFavorite(TransformerFavoriteType favoriteType, Guid id)
        {
            var f = GetTransformerFavorites(favoriteType);

            if (f.Exists(item => item.Id == id)) return;
            f.Add(new DataExchangeFavorite() { Id = id });
            MarkTransformerFavoritesDirty(favoriteType);
        }

        /// <summary>
        /// Maps a favorite type to the property whose stored entry tracks it, and nameof keeps the
        /// strings in step with property renames. Unknown values give null, which
        /// MarkTransformerFavoritesDirty treats as nothing to do.
        /// </summary>
        private static string GetTransformerFavoritesPropertyName(TransformerFavoriteType favoriteType)
        {
            switch (favoriteType)
            {
                case TransformerFavoriteType.Application:
                    return nameof(ApplicationTransformerFavorites);
                case TransformerFavoriteType.Bibliography:
                    return nameof(BibliographyTransformerFavorites);
                case TransformerFavoriteType.Export:
                    return nameof(ExportTransformerFavorites);
                case TransformerFavoriteType.Online:
                    return nameof(OnlineTransformerFavorites);
                case TransformerFavoriteType.Online_Isbn:
                    return nameof(OnlineTransformerIsbnFavorites);
                case TransformerFavoriteType.Online_Location:
                    return nameof(OnlineTransformerLookupLocationsFavorites);
                case TransformerFavoriteType.Text:
                    return nameof(TextTransformerFavorites);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Looks up the entry by property name in the base class's value collection, sets it dirty
        /// and raises PropertyChanged for that name. If no entry exists under that name, it returns
        /// without raising anything.
        /// </summary>
        private void MarkTransformerFavoritesDirty(TransformerFavoriteType favoriteType)
        {
            var propertyName = GetTransformerFavoritesPropertyName(favoriteType);
            if (propertyName is null) return;
            var property = GetCitaviSettingsPropertyValueCollection[propertyName];
            if (property is null) return;

            property.SetDirty();
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Returns the live cached list, so the first call for a type may load and seed it through
        /// the property getter. An enum value outside the seven handled cases returns null.
        /// MarkTransformerFavoriteAsChecked is the method here that tests for that.
        /// </summary>
        public List<DataExchangeFavorite> GetTransformerFavorites(TransformerFavoriteType favoriteType)
        {
            List<DataExchangeFavorite> returnValue = null;

            switch (favoriteType)
            {
                case TransformerFavoriteType.Application:
                    // Going through the property getter means the Application list is also
                    // reordered on each call here.
                    returnValue = ApplicationTransformerFavorites;
                    break;

                case TransformerFavoriteType.Bibliography:
                    returnValue = BibliographyTransformerFavorites;
                    break;

                case TransformerFavoriteType.Export:
                    returnValue = ExportTransformerFavorites;
                    break;

                case TransformerFavoriteType.Online:
                    returnValue = OnlineTransformerFavorites;
                    break;

                case TransformerFavoriteType.Online_Isbn:
                    returnValue = OnlineTransformerIsbnFavorites;
                    break;

                case TransformerFavoriteType.Online_Location:
                    returnValue = OnlineTransformerLookupLocationsFavorites;
                    break;

                case TransformerFavoriteType.Text:
                    returnValue = TextTransformerFavorites;
                    break;
            }

            return returnValue;
        }

        public bool IsBookstoreFavorite(string id)
        {
            return IsBookstoreFavorite(new Guid(id));
        }

        /// <summary>
        /// Matches only by Id; Name plays no part.
        /// </summary>
        public bool IsBookstoreFavorite(Guid id)
        {
            return BookstoreFavorites.Exists(item => item.Id == id);
        }

        public bool IsTransformerFavorite(TransformerFavoriteType favoriteType, string id)
        {
            return IsTransformerFavorite(favoriteType, new Guid(id));
        }

        public bool IsTransformerFavorite(TransformerFavoriteType favoriteType, Guid id)
        {
            return GetTransformerFavorites(favoriteType).Exists(item => item.Id == id);
        }

        public bool IsTransformerFavoriteChecked(TransformerFavoriteType favorite, string id)
        {
            return IsTransformerFavoriteChecked(favorite, new Guid(id));
        }

        /// <summary>
        /// Find returns null when the id is absent, and the null-conditional carries that through.
        /// A missing entry and an unchecked one therefore both come out false.
        /// </summary>
        public bool IsTransformerFavoriteChecked(TransformerFavoriteType favorite, Guid id)
        {
            return GetTransformerFavorites(favorite).Find(item => item.Id == id)?.Checked == true;
        }

        /// <summary>
        /// Unlike AddTransformerFavorite, this reports whether anything changed: an existing id
        /// returns false and is not moved. index must lie between 0 and Count inclusive, or
        /// List.Insert throws ArgumentOutOfRangeException, which propagates to the caller.
        /// </summary>
        public bool InsertTransformerFavorite(int index, TransformerFavoriteType favoriteType, Guid id)
        {
            var f = GetTransformerFavorites(favoriteType);

            if (f.Exists(item => item.Id == id)) return false;
            f.Insert(index, new DataExchangeFavorite { Id = id });
            MarkTransformerFavoritesDirty(favoriteType);

            return true;
        }

        public void MarkTransformerFavoriteAsChecked(TransformerFavoriteType favoriteType, string id, bool isChecked)
        {
            MarkTransformerFavoriteAsChecked(favoriteType, new Guid(id), isChecked);
        }

        /// <summary>
        /// The three early returns log a warning and leave both the list and its dirty state
        /// untouched, and an unknown id is never added. Any exception raised inside is reported to
        /// telemetry and swallowed, so callers get no error signal.
        /// </summary>
        public void MarkTransformerFavoriteAsChecked(TransformerFavoriteType favoriteType, Guid id, bool isChecked)
        {
            try
            {
                var transformList = GetTransformerFavorites(favoriteType);

                if (transformList is null)
                {
                    Telemetry.TrackTrace($"Got null list from GetTransformerFavorites for type: {favoriteType} - bailing", SeverityLevel.Warning);
                    return;
                }

                if (transformList.Count == 0)
                {
                    Telemetry.TrackTrace($"Got empty list from GetTransformerFavorites for: {favoriteType} - bailing", SeverityLevel.Warning);
                    return;
                }

                var item = transformList.Find(i => i.Id == id);
                if (item is null)
                {
                    Telemetry.TrackTrace($"Could not find item with GUID: {id} - bailing", SeverityLevel.Warning);
                    return;
                }

                // Application, Text and Export allow a single choice, so every entry is cleared
                // before the target is set. Example: Export [A checked, B] with B marked true
                // gives A false and B true, and marking B false leaves nothing checked. For the
                // other types only the target entry changes.
                if (favoriteType == TransformerFavoriteType.Application ||
                    favoriteType == TransformerFavoriteType.Text ||
                    favoriteType == TransformerFavoriteType.Export)
                {
                    transformList.ForEach(i =>
                    {
                        i.Checked = false;
                    });
                }

                item.Checked = isChecked;

                MarkTransformerFavoritesDirty(favoriteType);
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Eat);
            }
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Walks every element from the reader's position and dispatches on its name, ignoring
        /// names not listed. Scalar cases read the element's content, which also moves the reader
        /// past it. Section cases work through a ReadSubtree reader, which is bounded to that
        /// element and leaves the outer reader at its end once disposed.
        /// </summary>
        internal void LoadC4Settings(XmlReader r, Version version)
        {
            while (r.Read())
            {
                if (r.NodeType != XmlNodeType.Element) continue;

                switch (r.Name)
                {
                    // Both element names feed the same AutoDownloadCover setting, so either
                    // spelling in a file is loaded.
                    case "AutoDownloadCoverFromLehmann":
                    case "AutoDownloadCover":
                        AutoDownloadCover = r.ReadElementContentAsBoolean();
                        break;
                    case "AssociateImportFileExtensions":
                        AssociateImportFileExtensions = r.ReadElementContentAsBoolean();
                        break;
                    case "BibTeXExportSettings":
                        using (XmlReader subReader = r.ReadSubtree())
                        {
                            BibTeXExportSettings = new TransformerBibTeXExportSettings();
                            BibTeXExportSettings.Load(subReader);
                        }
                        break;
                    case "DataExchangeProperties":
                        using (XmlReader subReader = r.ReadSubtree())
                        {
                            // Each DataExchangeProperty element names its kind in its first
                            // attribute. Enum.Parse reads that name case-sensitively and throws
                            // ArgumentException for a name not in TransformerType. An element
                            // without attributes ends the whole section. Loaded properties are
                            // appended to SavedDataExchangeProperties, which is not cleared first.
                            while (subReader.ReadToFollowing("DataExchangeProperty"))
                            {
                                if (!subReader.HasAttributes) break;

                                subReader.MoveToFirstAttribute();
                                var transformerType = (TransformerType)Enum.Parse(typeof(TransformerType), subReader.Value);
                                subReader.MoveToElement();

                                using (subReader.ReadSubtree())
                                {
                                    DataExchangeProperty dataExchangeProperty = null;

                                    switch (transformerType)
                                    {
                                        case TransformerType.FileExport:
                                            dataExchangeProperty = new FileExportDataExchangeProperty();
                                            break;

                                        case TransformerType.OnlineExport:
                                            dataExchangeProperty = new OnlineExportDataExchangeProperty();
                                            break;

                                        case TransformerType.OnlineImport:
                                            dataExchangeProperty = new OnlineImportDataExchangeProperty();
                                            break;
                                    }

                                    dataExchangeProperty.Load(subReader);
                                    SavedDataExchangeProperties.Add(dataExchangeProperty);
                                }
                            }
                        }
                        break;
                    case "DownloadKeywords":
                        DownloadKeywords = r.ReadElementContentAsBoolean();
                        break;
                    case "DownloadLocations":
                        DownloadLocations = r.ReadElementContentAsBoolean();
                        break;
                    case "IsbnDownloadKeywords":
                        IsbnDownloadKeywords = r.ReadElementContentAsBoolean();
                        break;
                    case "IsbnDownloadLocations":
                        IsbnDownloadLocations = r.ReadElementContentAsBoolean();
                        break;
                    case "LastHunterUpdateCheckRecordVersion":
                        LastHunterUpdateCheckRecordVersion = r.ReadElementContentAsInt();
                        break;
                    case "LookupLocationsCreateDummy":
                        LookupLocationsCreateDummy = r.ReadElementContentAsBoolean();
                        break;
                    case "LookupLocationsStopAfterFirstHit":
                        LookupLocationsStopAfterFirstHit = r.ReadElementContentAsBoolean();
                        break;
                    case "OnlineRequestCredentials":
                        // Each credential gets its own subtree reader. Only those reporting
                        // IsValid are appended to the existing collection, and the rest are
                        // dropped without notice.
                        using (XmlReader subReader = r.ReadSubtree())
                        {
                            while (subReader.ReadToFollowing("OnlineRequestCredential"))
                            {
                                using (XmlReader s = subReader.ReadSubtree())
                                {
                                    var credential = new OnlineRequestCredential();
                                    credential.LoadC4Settings(s);

                                    if (credential.IsValid)
                                        OnlineRequestCredentials.Add(credential);
                                }
                            }
                        }

                        break;
                    case "OpenUrl":
                        using (XmlReader subReader = r.ReadSubtree())
                        {
                            if (subReader.ReadToFollowing("BaseUrl"))
                            {
                                string url = r.ReadElementContentAsString();

                                OpenUrl = new OpenUrl();
                                OpenUrl.Url = url;
                            }
                        }
                        break;
                    case "ReferenceIdentifierDownloadBehaviour":
                        // Assigning through the property means SetValue is skipped when the parsed
                        // value equals the one already stored.
                        ReferenceIdentifierDownloadBehaviour = r.ReadString().ParseEnum<ReferenceIdentifierDownloadBehaviour>();
                        break;
                    case "RemoveProjectDuplicates":
                        RemoveProjectDuplictes = r.ReadElementContentAsBoolean();
                        break;
                    // Each child element names one list. The list is read through its getter
                    // before Clear, which may seed defaults first. Clear then empties it, and
                    // because its field is now set, those defaults are not put back, so a section
                    // that is present but has no entries leaves that list empty. Each
                    // TransformerId or Favorite child becomes one DataExchangeFavorite filled by
                    // LoadC4Setting.
                    case "TransformerFavorites":
                        using (XmlReader favoritesReader = r.ReadSubtree())
                        {
                            while (favoritesReader.Read())
                            {
                                if (favoritesReader.NodeType != XmlNodeType.Element) continue;

                                switch (favoritesReader.Name)
                                {
                                    case "ApplicationTransformer":
                                        // Each Add here reads ApplicationTransformerFavorites
                                        // again, so the getter's Mendeley reordering also applies
                                        // while the list is being filled.
                                        ApplicationTransformerFavorites.Clear();
                                        using (XmlReader subReader = favoritesReader.ReadSubtree())
                                        {
                                            while (subReader.ReadToElement())
                                            {
                                                switch (subReader.Name)
                                                {
                                                    case "TransformerId":
                                                    case "Favorite":
                                                        var f = new DataExchangeFavorite();
                                                        f.LoadC4Setting(subReader);
                                                        ApplicationTransformerFavorites.Add(f);
                                                        break;
                                                }
                                            }
                                        }
                                        break;

                                    case "BibliographyTransformer":
                                        BibliographyTransformerFavorites.Clear();
                                        using (XmlReader subReader = favoritesReader.ReadSubtree())
                                        {
                                            while (subReader.ReadToElement())
                                            {
                                                switch (subReader.Name)
                                                {
                                                    case "TransformerId":
                                                    case "Favorite":
                                                        var f = new DataExchangeFavorite();
                                                        f.LoadC4Setting(subReader);
                                                        BibliographyTransformerFavorites.Add(f);
                                                        break;
                                                }
                                            }
                                        }
                                        break;

                                    case "ExportTransformer":
                                        ExportTransformerFavorites.Clear();
                                        using (XmlReader subReader = favoritesReader.ReadSubtree())
                                        {
                                            while (subReader.ReadToElement())
                                            {
                                                switch (subReader.Name)
                                                {
                                                    case "TransformerId":
                                                    case "Favorite":
                                                        var f = new DataExchangeFavorite();
                                                        f.LoadC4Setting(subReader);
                                                        ExportTransformerFavorites.Add(f);
                                                        break;
                                                }
                                            }
                                        }
                                        break;

                                    case "OnlineTransformer":
                                        OnlineTransformerFavorites.Clear();
                                        using (XmlReader subReader = favoritesReader.ReadSubtree())
                                        {
                                            while (subReader.ReadToElement())
                                            {
                                                switch (subReader.Name)
                                                {
                                                    case "TransformerId":
                                                    case "Favorite":
                                                        var f = new DataExchangeFavorite();
                                                        f.LoadC4Setting(subReader);
                                                        OnlineTransformerFavorites.Add(f);
                                                        break;
                                                }
                                            }
                                        }
                                        break;

                                    case "OnlineTransformerIsbn":
                                        OnlineTransformerIsbnFavorites.Clear();
                                        using (XmlReader subReader = favoritesReader.ReadSubtree())
                                        {
                                            while (subReader.ReadToElement())
                                            {
                                                switch (subReader.Name)
                                                {
                                                    case "TransformerId":
                                                    case "Favorite":
                                                        var f = new DataExchangeFavorite();
                                                        f.LoadC4Setting(subReader);
                                                        OnlineTransformerIsbnFavorites.Add(f);
                                                        break;
                                                }
                                            }
                                        }
                                        break;

                                    case "OnlineTransformerLookupLocations":
                                        OnlineTransformerLookupLocationsFavorites.Clear();
                                        using (XmlReader subReader = favoritesReader.ReadSubtree())
                                        {
                                            while (subReader.ReadToElement())
                                            {
                                                switch (subReader.Name)
                                                {
                                                    case "TransformerId":
                                                    case "Favorite":
                                                        var f = new DataExchangeFavorite();
                                                        f.LoadC4Setting(subReader);
                                                        OnlineTransformerLookupLocationsFavorites.Add(f);
                                                        break;
                                                }
                                            }
                                        }
                                        break;

                                    case "TextTransformer":
                                        TextTransformerFavorites.Clear();
                                        using (XmlReader subReader = favoritesReader.ReadSubtree())
                                        {
                                            while (subReader.ReadToElement())
                                            {
                                                switch (subReader.Name)
                                                {
                                                    case "TransformerId":
                                                    case "Favorite":
                                                        var f = new DataExchangeFavorite();
                                                        f.LoadC4Setting(subReader);
                                                        TextTransformerFavorites.Add(f);
                                                        break;
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                        break;
                    case "WebProxy":
                        // The proxy values start at these defaults. An element missing from the
                        // file leaves host, port, user name and password empty and the type as
                        // SystemWebProxy.
                        var proxyHost = string.Empty;
                        var port = string.Empty;
                        var userName = string.Empty;
                        var password = string.Empty;
                        var webProxyType = WebProxyType.SystemWebProxy;

                        using (XmlReader subReader = r.ReadSubtree())
                        {
                            while (subReader.ReadToElement())
                            {
                                switch (subReader.Name)
                                {
                                    case "WebProxyType":
                                        webProxyType = subReader.ReadEnum<WebProxyType>();
                                        break;

                                    case "Host":
                                        proxyHost = subReader.ReadElementContentAsString();
                                        break;

                                    case "Port":
                                        port = subReader.ReadElementContentAsString();
                                        break;

                                    case "UserName":
                                        userName = subReader.ReadElementContentAsString();
                                        break;

                                    case "Password":
                                        // The decrypted password is only passed on to SetWebProxy
                                        // below and is not kept in a field of this class.
                                        password = CryptographyHelper.DecryptWithoutPadding(subReader.ReadElementContentAsString());
                                        break;

                                    case "Expect100Continue":
                                        // Expect100Continue is applied at once to the proxy
                                        // object, independently of the admin check below that
                                        // guards SetWebProxy.
                                        WebProxy.SetExpect100Continue(subReader.ReadElementContentAsBoolean());
                                        break;
                                }
                            }

                            // When an administrator proxy exists, the values read above are
                            // discarded, in line with the WebProxy property, which returns the
                            // admin proxy in that case.
                            if (AdminSettings.WebProxy == null)
                            {
                                WebProxy.SetWebProxy(webProxyType, proxyHost, port, userName, password, true);
                            }
                        }
                        break;

                    // IsbnFavorites, LookupLocationsFavorites, RetrievalDefinitionFavorites and
                    // TagDefinitionFavorites hold bare Guid strings and replace the matching list
                    // outright. Each case clears its list, so when both this element and a
                    // TransformerFavorites child for the same list appear, the later one in the
                    // file wins.
                    case "IsbnFavorites":
                        OnlineTransformerIsbnFavorites.Clear();
                        using (XmlReader subReader = r.ReadSubtree())
                        {
                            while (subReader.ReadToFollowing("IsbnFavorite"))
                            {
                                // The content goes straight to the Guid constructor, so an empty
                                // or malformed IsbnFavorite element throws FormatException. The
                                // RetrievalDefinition and TagDefinition cases below skip empty
                                // strings first.
                                OnlineTransformerIsbnFavorites.Add(new DataExchangeFavorite { Id = new Guid(subReader.ReadElementContentAsString()) });
                            }
                        }
                        break;

                    case "LookupLocationsFavorites":
                        OnlineTransformerLookupLocationsFavorites.Clear();
                        using (XmlReader subReader = r.ReadSubtree())
                        {
                            while (subReader.ReadToFollowing("LookupLocationsFavorite"))
                            {
                                OnlineTransformerLookupLocationsFavorites.Add(new DataExchangeFavorite { Id = new Guid(subReader.ReadElementContentAsString()) });
                            }
                        }
                        break;

                    case "RetrievalDefinitionFavorites":
                        OnlineTransformerFavorites.Clear();
                        using (XmlReader subReader = r.ReadSubtree())
                        {
                            while (subReader.ReadToFollowing("RetrievalDefinitionFavorite"))
                            {
                                string retrievalDefinitionFavorite = subReader.ReadElementContentAsString();
                                if (!string.IsNullOrEmpty(retrievalDefinitionFavorite))
                                {
                                    OnlineTransformerFavorites.Add(new DataExchangeFavorite { Id = new Guid(retrievalDefinitionFavorite) });
                                }
                            }
                        }
                        break;

                    case "TagDefinitionFavorites":
                        TextTransformerFavorites.Clear();
                        using (XmlReader subReader = r.ReadSubtree())
                        {
                            while (subReader.ReadToFollowing("TagDefinitionFavorite"))
                            {
                                string tagDefinitionFavorite = subReader.ReadElementContentAsString();
                                if (!string.IsNullOrEmpty(tagDefinitionFavorite))
                                {
                                    TextTransformerFavorites.Add(new DataExchangeFavorite { Id = new Guid(tagDefinitionFavorite) });
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Refills the live list in place, so objects already holding the list see the defaults.
        /// Bookstore favorites are not covered here; they have their own private reset.
        /// </summary>
        public void Reset(TransformerFavoriteType favoriteType)
        {
            var list = GetTransformerFavorites(favoriteType);
            list.Clear();

            ResetTransformerFavorites(favoriteType, list);
        }

        /// <summary>
        /// The localized resource lists bookstores as id:name pairs separated by '|'. A resource of
        /// two pairs, the second named LOB, yields two entries, and the second takes the localized
        /// Strings.LOB text instead of the literal. Each pair must hold a colon with a valid Guid
        /// before it, or the index into the split or the Guid constructor throws.
        /// </summary>
        private void ResetBookstoreFavorites(List<DataExchangeFavorite> list)
        {
            list.Clear();

            var bookstoreFavorites = ZenlaNia.Citavi.Properties.LocalizedResources.BookstoreFavorites.Split('|');
            foreach (var bookstoreFavorite in bookstoreFavorites)
            {
                var bookstoreFavoriteData = bookstoreFavorite.Split(':');
                var name = bookstoreFavoriteData[1];
                if (name.Equals("LOB", System.StringComparison.Ordinal))
                {
                    name = Strings.LOB;
                }
                list.Add(new DataExchangeFavorite() { Id = new Guid(bookstoreFavoriteData[0]), Name = name });
            }
        }

        /// <summary>
        /// Clears the given list and fills it with the defaults for the type. Application, Export
        /// and Text use ids fixed in code, Online, Online_Isbn and Online_Location take theirs from
        /// localized resources, and Bibliography mixes both. A type without a case leaves the list
        /// empty.
        /// </summary>
        private void ResetTransformerFavorites(TransformerFavoriteType favoriteType, List<DataExchangeFavorite> list)
        {
            list.Clear();

            switch (favoriteType)
            {
                // The MendeleyTransfromerId and MendeleyApiTransformerId entries are already
                // adjacent in this order, so the getter's reordering leaves a fresh default list
                // unchanged.
                case TransformerFavoriteType.Application:
                    list.Add(new DataExchangeFavorite() { Id = EndNoteImport.Id });
                    list.Add(new DataExchangeFavorite() { Id = Transformer.MendeleyTransfromerId }); // Mendeley BibTeX
                    list.Add(new DataExchangeFavorite() { Id = Transformer.MendeleyApiTransformerId }); // Mendeley API
                    list.Add(new DataExchangeFavorite() { Id = new Guid("d7278a36-8cb0-4bc3-7766-3e574412ae2e") });
                    list.Add(new DataExchangeFavorite() { Id = new Guid("1bdc9da0-3265-1236-96de-b9fe2eaef9da") });
                    list.Add(new DataExchangeFavorite() { Id = new Guid("9B710EAA-1302-4A8A-B26B-4516565F0052") });
                    list.Add(new DataExchangeFavorite() { Id = Transformer.ZoteroTransformerId }); // Zotero
                    list.Add(new DataExchangeFavorite() { Id = Transformer.ZoteroApiTransformerId }); // Zotero API
                    break;

                case TransformerFavoriteType.Export:
                    list.Add(new DataExchangeFavorite() { Id = Transformer.NVivoExportTransformerId }); // NVivo
                    list.Add(new DataExchangeFavorite() { Id = new Guid("EEEFD3A0-BE77-4683-8BC2-ED302660D75F") });
                    list.Add(new DataExchangeFavorite() { Id = new Guid("1bdc9da0-123c-4cdf-96de-b9fe2eaef9da") });
                    list.Add(new DataExchangeFavorite() { Id = new Guid("1bdc9da0-328c-4cdf-96de-b9fe2eaef9da") });
                    list.Add(new DataExchangeFavorite() { Id = new Guid("af1377fb-e271-40b0-aee5-1020de3878d7") });
                    break;

                case TransformerFavoriteType.Bibliography:
                    {
                        list.Add(new DataExchangeFavorite { Id = Transformer.PubMedOnlineImportTransformerId });
                        list.Add(new DataExchangeFavorite { Id = Transformer.CrossRefMetaData });
                        list.Add(new DataExchangeFavorite { Id = Transformer.WorldCatTransformerId });
                        list.Add(new DataExchangeFavorite { Id = Transformer.GbvTransformerId });

                        // Adds at most two ids from the resource after the fixed four. The counter
                        // drops for each non-empty entry not already in the list, even one that
                        // fails to parse, while ids already present skip the decrement through
                        // continue. Example: with 'W|x|A|B', where W is already present, x is not
                        // a Guid and A and B are new: W is skipped, x uses one count, A is added
                        // and uses the last one, and B is never read.
                        int favoriteCount = 2;
                        var defaultIds = ZenlaNia.Citavi.Properties.LocalizedResources.OnlineTransformerFavorites.Split('|');

                        foreach (var defaultId in defaultIds)
                        {
                            if (!string.IsNullOrEmpty(defaultId))
                            {
                                if (Guid.TryParse(defaultId, out Guid id))
                                {
                                    if (list.Any(item => item.Id == id)) continue;
                                    list.Add(new DataExchangeFavorite { Id = id });
                                }

                                if (--favoriteCount == 0) break;
                            }
                        }

                        // Unlike the other default lists, every Bibliography default starts
                        // checked, including the entries taken from the resource.
                        foreach (var option in list)
                        {
                            option.Checked = true;
                        }
                    }
                    break;

                case TransformerFavoriteType.Online_Isbn:
                    {
                        // Empty entries and ones that are not valid Guids are skipped, and no
                        // duplicate check is made. For example, 'a||b' with a valid a and an
                        // invalid b yields a single entry.
                        var options = ZenlaNia.Citavi.Properties.LocalizedResources.OnlineTransformerIsbnFavorites.Split('|');

                        foreach (var option in options)
                        {
                            if (!string.IsNullOrEmpty(option))
                            {
                                if (Guid.TryParse(option, out Guid id))
                                {
                                    list.Add(new DataExchangeFavorite { Id = id });
                                }
                            }
                        }
                    }
                    break;

                case TransformerFavoriteType.Online_Location:
                    {
                        var options = ZenlaNia.Citavi.Properties.LocalizedResources.OnlineTransformerLookupLocationsFavorites.Split('|');

                        foreach (var option in options)
                        {
                            if (!string.IsNullOrEmpty(option))
                            {
                                if (Guid.TryParse(option, out Guid id))
                                {
                                    list.Add(new DataExchangeFavorite { Id = id });
                                }
                            }
                        }
                    }
                    break;

                case TransformerFavoriteType.Online:
                    {
                        // Reads the same resource as the Bibliography case but takes every valid
                        // id, without the two-entry limit or the duplicate check, and does not set
                        // Checked.
                        var options = ZenlaNia.Citavi.Properties.LocalizedResources.OnlineTransformerFavorites.Split('|');

                        foreach (var option in options)
                        {
                            if (!string.IsNullOrEmpty(option))
                            {
                                if (Guid.TryParse(option, out var id))
                                {
                                    list.Add(new DataExchangeFavorite { Id = id });
                                }
                            }
                        }
                    }
                    break;

                case TransformerFavoriteType.Text:
                    list.Add(new DataExchangeFavorite() { Id = new Guid("9706f3c1-af51-445b-9b69-3ce37d6173d7") });
                    list.Add(new DataExchangeFavorite() { Id = new Guid("1bdc9da0-123c-4cdf-96de-b9fe2eaef9da") });
                    list.Add(new DataExchangeFavorite() { Id = new Guid("83b474d7-87e1-4afb-87d2-59f732ee2ab8") });
                    list.Add(new DataExchangeFavorite() { Id = new Guid("3d2c0414-066b-4a30-b011-06136eb493f9") });
                    list.Add(new DataExchangeFavorite() { Id = new Guid("1ca7aef7-3c0e-463d-a4f2-80fddce72265") });
                    list.Add(new DataExchangeFavorite() { Id = new Guid("5385080A-5CB1-4BB2-921C-8EFBFA7057EF") });
                    list.Add(new DataExchangeFavorite() { Id = new Guid("0A41EA70-FDE9-4897-BFBA-A7338CA787AD") });
                    list.Add(new DataExchangeFavorite() { Id = new Guid("1bdc9da0-328c-4cdf-96de-b9fe2eaef9da") });
                    list.Add(new DataExchangeFavorite() { Id = new Guid("591ceeeb-d70b-9532-6325-aafad9076dda") });
                    list.Add(new DataExchangeFavorite() { Id = new Guid("250f19cb-9f05-4682-a0b9-764b8b68a17a") });
                    break;
            }
        }

        public void RemoveTransformerFavorite(TransformerFavoriteType favoriteType, string id)
        {
            RemoveTransformerFavorite(favoriteType, new Guid(id));
        }

        /// <summary>
        /// Removes every entry with the id and flags the list dirty even when nothing matched, so a
        /// change notification is raised either way.
        /// </summary>
        public void RemoveTransformerFavorite(TransformerFavoriteType favoriteType, Guid id)
        {
            GetTransformerFavorites(favoriteType).RemoveAll(item => item.Id == id);
            MarkTransformerFavoritesDirty(favoriteType);
        }

        /// <summary>
        /// Removes the id from all seven lists, and reading each property first loads and seeds any
        /// list not yet cached. Unlike the typed overload, it does not call
        /// MarkTransformerFavoritesDirty.
        /// </summary>
        internal void RemoveTransformerFavorite(Guid id)
        {
            ApplicationTransformerFavorites.RemoveAll(item => item.Id == id);
            BibliographyTransformerFavorites.RemoveAll(item => item.Id == id);
            ExportTransformerFavorites.RemoveAll(item => item.Id == id);
            OnlineTransformerFavorites.RemoveAll(item => item.Id == id);
            OnlineTransformerIsbnFavorites.RemoveAll(item => item.Id == id);
            OnlineTransformerLookupLocationsFavorites.RemoveAll(item => item.Id == id);
            TextTransformerFavorites.RemoveAll(item => item.Id == id);
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// This method removes DataExchangeFavorite items with the same Id's from a collection of DataExchangeFavorite.
        /// Only the duplicate entries with an empty Name property will be removed.
        /// </summary>
        private void Validate(List<DataExchangeFavorite> list)
        {
            // Exceptions are reported to telemetry as warnings and swallowed. If the failure comes
            // before RemoveAll, the list is left as it was.
            try
            {
                if (list == null) return;

                var duplicates = new List<DataExchangeFavorite>();

                // Example: [A 'x', A '', A null, B '', B ''] loses its second and third entries,
                // because the named A finds both nameless A entries. The two B entries stay, since
                // removal needs a named entry with the same Id. Two named entries for one Id both
                // stay. A nameless entry found by both is listed twice, which the reference match
                // removes once.
                foreach (var item in list)
                {
                    if (item != null && !string.IsNullOrEmpty(item.Name))
                    {
                        duplicates.AddRange(list.Where(i => i != null && i.Id == item.Id && !ReferenceEquals(i, item) && string.IsNullOrEmpty(i.Name)).ToList());
                    }
                }

                // Removal happens after the scan because changing the list inside the foreach
                // would throw. Entries are matched by reference, since Equals compares only the Id.
                list.RemoveAll(i => duplicates.Any(dupl => ReferenceEquals(dupl, i)));
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Eat);
            }
        }

        #endregion Private Methods
    }
}
