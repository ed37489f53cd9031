/*
 * Holds user-wide application settings that are kept in the base class's store through GetValue
 * and SetValue, with a few values held elsewhere, such as a registry token and in-memory caches.
 * Three of them also have process-wide effect: the RTF default font, the license support key and
 * the UI culture. These are copied to their global homes after loading and again whenever a change
 * notification names them. Many getters repair a missing or out-of-range stored value and write
 * the repaired value back, so reading a property can change the store. A second path reads
 * settings in an older XML layout element by element into the same properties. Every save first
 * trims the known-project list to 50 entries.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Licensing;
using Microsoft.Data.SqlClient;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading;

namespace ZenlaNia.Citavi.Settings
{
    [CitaviSettings(CloudSync = true)]
    public class GeneralSettings : CitaviSettingsBase
    {
        #region Constructors

        /// <summary>
        /// Construction is internal, so instances come only from code in this assembly that
        /// supplies the provider the base class reads and writes through.
        /// </summary>
        internal GeneralSettings(CitaviSettingsProvider provider) : base(provider) { }

        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// Reading each property here runs its getter, so a missing or out-of-range font or culture
        /// is repaired and written back at this point, before its value is pushed to the global
        /// copy.
        /// </summary>
        protected override void OnSettingsLoaded(object sender, SettingsLoadedEventArgs e)
        {
            Environment.DefaultFontForRtf = DefaultFontForRtf;

            LicenseManager.SupportKey = SupportKey;

            // CurrentUICulture affects only the thread running the load;
            // DefaultThreadCurrentUICulture covers threads created afterwards, so both are set.
            Thread.CurrentThread.CurrentUICulture = UICulture;
            CultureInfo.DefaultThreadCurrentUICulture = UICulture;

            base.OnSettingsLoaded(sender, e);
        }

        /// <summary>
        /// Keeps the same three global copies in step after load. Any other property name passes
        /// straight to the base handler. The cases use nameof, so renaming a property keeps its
        /// case matching.
        /// </summary>
        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(DefaultFontForRtf):
                    Environment.DefaultFontForRtf = DefaultFontForRtf;
                    break;

                case nameof(SupportKey):
                    LicenseManager.SupportKey = SupportKey;
                    break;

                case nameof(UICulture):
                    Thread.CurrentThread.CurrentUICulture = UICulture;
                    CultureInfo.DefaultThreadCurrentUICulture = UICulture;
                    break;
            }

            base.OnPropertyChanged(sender, e);
        }

        #endregion Protected Methods

        #region Private Fields

        private string _dbServerConnectionString;
        private KnowledgeItemFilter _knowledgeItemFilter;
        private KnownProjectCollection _knownProjects;
        private DateTime _nextLicenseExpiryWarning;
        private string _userName;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Stored in the current user's registry rather than the settings store, and it carries no
        /// DataMember attribute. In the getter, a missing key makes OpenSubKey return null, and the
        /// resulting exception, like a value that is not a string, is caught and yields an empty
        /// string. The setter creates the key if needed and does not catch registry errors.
        /// </summary>
        public string AzureAuthenticationToken
        {
            get
            {
                try
                {
                    var key = Registry.CurrentUser.OpenSubKey(@"Software\ZenlaNia Software\Citavi 7\");
                    var value = key.GetValue(nameof(AzureAuthenticationToken), string.Empty);
                    return (string)value;
                }
                catch
                {
                    return string.Empty;
                }
            }
            set
            {
                var key = Registry.CurrentUser.CreateSubKey(@"Software\ZenlaNia Software\Citavi 7\");
                key.SetValue(nameof(AzureAuthenticationToken), value);
            }
        }

        /// <summary>
        /// Only the encrypted form is persisted; the plain string is cached in a field. While the
        /// cache is null or empty, each read parses the stored form again. A failed parse is logged
        /// and the cached value, null or empty, is returned.
        /// </summary>
        internal string DbServerConnectionString
        {
            get
            {
                if (String.IsNullOrEmpty(_dbServerConnectionString))
                {
                    if (String.IsNullOrEmpty(DbServerConnectionStringEncrypted)) return null;
                    try
                    {
                        var scsb = new CitaviSqlConnectionStringBuilder(DbServerConnectionStringEncrypted);
                        // The result is cached, so later reads skip this parse until the setter
                        // clears or replaces the field.
                        _dbServerConnectionString = scsb.ToString(true, PasswordHandling.Decrypt);
                    }
                    catch (Exception ex)
                    {
                        ex.TrackException(SeverityLevel.Warning);
                    }
                }
                return _dbServerConnectionString;
            }
            set
            {
                // The plain value is cached before validation. If parsing fails below, it is still
                // returned by the getter for this session while the stored form is cleared.
                _dbServerConnectionString = value;
                if (String.IsNullOrEmpty(value))
                {
                    DbServerConnectionStringEncrypted = null;
                    return;
                }

                try
                {
                    var scsb = new CitaviSqlConnectionStringBuilder(value);

                    var passwordHandling = PasswordHandling.Encrypt;
                    // Impersonated connections, and SQL logins when the admin setting forbids
                    // storing passwords, choose DoNotIncludePassword; in that case the string is
                    // stored without its password.
                    if (scsb.Impersonate || (!scsb.IntegratedSecurity && AdminSettings.DisableDbServerKnownProjectsPassword))
                    {
                        passwordHandling = PasswordHandling.DoNotIncludePassword;
                    }
                    // Because the plain string stays in the field, a password left out of the
                    // stored form remains available until the process ends. After a restart the
                    // getter rebuilds the plain string only from what was stored here.
                    DbServerConnectionStringEncrypted = scsb.ToString(true, passwordHandling);
                }
                catch (Exception ex)
                {
                    ex.TrackException(SeverityLevel.Warning);
                    DbServerConnectionStringEncrypted = null;
                }
            }
        }

        /// <summary>
        /// The persisted half of DbServerConnectionString, kept under an explicit name. Assigning
        /// it directly does not touch the cached plain string, so the plain property keeps
        /// returning its cache while that cache is non-empty.
        /// </summary>
        [DataMember]
        internal string DbServerConnectionStringEncrypted
        {
            get => GetValue<string>(nameof(DbServerConnectionStringEncrypted));
            set => SetValue(value, nameof(DbServerConnectionStringEncrypted));
        }

        /// <summary>
        /// Declared default is "d". The setter runs the value through Clean, replaces an empty
        /// result with "d" and also pushes it to DateTimeInformation.DefaultFormat. The getter does
        /// not push, so that global changes only when this setter runs.
        /// </summary>
        [DataMember, System.ComponentModel.DefaultValue("d")]
        public string DateTimeFormat
        {
            get => GetValue<string>();
            set
            {
                value = value.Clean();
                if (String.IsNullOrEmpty(value)) value = "d";
                SetValue(value);
                DateTimeInformation.DefaultFormat = value;
            }
        }

        /// <summary>
        /// A failed read is logged at Error level and treated as missing. A missing font falls back
        /// to Environment.DefaultFontForRtf without storing it. A stored size outside 8 to 20
        /// points is replaced by 9 points in the same family and written back; for example, a
        /// stored 24-point Arial becomes 9-point Arial. The setter does not check the size, so a
        /// value out of range is corrected on the next read.
        /// </summary>
        [DataMember, CitaviSettingsProperty(DesktopOnly = true)]
        public Font DefaultFontForRtf
        {
            get
            {
                Font defaulFont = null;
                try
                {
                    defaulFont = GetValue<Font>(nameof(DefaultFontForRtf));
                }
                catch (Exception ex)
                {
                    ex.TrackException(SeverityLevel.Error);
                }
                if (defaulFont == null)
                {
                    defaulFont = Environment.DefaultFontForRtf;
                }
                else
                {
                    var fontSize = defaulFont.Size;
                    if (fontSize < 8f || fontSize > 20f)
                    {
                        fontSize = 9f;
                        defaulFont = Environment.CreateFont(defaulFont.Name, fontSize);
                        SetValue(defaulFont);
                    }
                }
                return defaulFont;
            }
            set => SetValue(value);
        }

        [DataMember]
        public bool IncludeOriginalPublicationForYearResolved
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        [DataMember, System.ComponentModel.DefaultValue(true)]
        public bool IsFirstDesktopLogin
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Held only in memory: it has no DataMember attribute and never passes through SetValue.
        /// It is created on first access, and later reads return that same instance.
        /// </summary>
        public KnowledgeItemFilter KnowledgeItemFilter
        {
            get
            {
                if (_knowledgeItemFilter == null)
                {
                    _knowledgeItemFilter = new KnowledgeItemFilter();
                }

                return _knowledgeItemFilter;
            }
        }

        /// <summary>
        /// The getter loads from the store once and caches the result. If nothing is stored, it
        /// writes back an empty collection. Once cached, the setter never swaps the instance: it
        /// clears it for null or replaces its contents. Because SetValue is not called on that
        /// path, it raises the change notification itself, and holders of the collection see the
        /// new contents. Before anything is cached, the value is stored as given; a null is then
        /// recreated as an empty collection by the next read.
        /// </summary>
        [DataMember, CitaviSettingsProperty(DesktopOnly = true)]
        public KnownProjectCollection KnownProjects
        {
            get
            {
                if (_knownProjects == null)
                {
                    _knownProjects = GetValue<KnownProjectCollection>();
                    if (_knownProjects == null)
                    {
                        _knownProjects = new KnownProjectCollection();
                        SetValue(_knownProjects);
                    }
                }
                return _knownProjects;
            }
            internal set
            {
                if (_knownProjects != null)
                {
                    if (value == null)
                    {
                        _knownProjects.Clear();
                    }
                    else
                    {
                        _knownProjects.ReplaceBy(value);
                    }
                    OnPropertyChanged(nameof(KnownProjects));
                }
                else
                {
                    _knownProjects = value;
                    SetValue(value);
                }
            }
        }

        /// <summary>
        /// Each read goes to the store. DateTime.MinValue is replaced by Environment.NullDate,
        /// which is written back, so later reads return NullDate instead.
        /// </summary>
        [DataMember]
        public DateTime NextLicenseExpiryWarning
        {
            get
            {
                _nextLicenseExpiryWarning = GetValue<DateTime>();
                if (_nextLicenseExpiryWarning == DateTime.MinValue)
                {
                    _nextLicenseExpiryWarning = Environment.NullDate;
                    SetValue(_nextLicenseExpiryWarning);
                }
                return _nextLicenseExpiryWarning;
            }
            set
            {
                _nextLicenseExpiryWarning = value;
                SetValue(value);
            }
        }

        /// <summary>
        /// The setter is private, so code outside the class can change only the contents of the
        /// returned list.
        /// </summary>
        [DataMember]
        public List<OrganizationSettingImportInfo> OrganizationSettings
        {
            get => GetValueOrCreateInstance<List<OrganizationSettingImportInfo>>();
            private set => SetValue(value);
        }

        [DataMember, System.ComponentModel.DefaultValue(true)]
        public bool PdfCompression
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Records the last scope chosen in the TelemetryScope setter, other than
        /// OptInButUseGlobalScope. That setter is the only writer in this class.
        /// </summary>
        [DataMember, System.ComponentModel.DefaultValue(TelemetryScope.GlobalOptOut), CitaviSettingsProperty(false)]
        public TelemetryScope ResetTelemetryScope { get => GetValue<TelemetryScope>(); set => SetValue(value); }

        [DataMember, System.ComponentModel.DefaultValue(SettingsCacheFolder.LocalAppData)]
        public SettingsCacheFolder SettingsCacheFolder
        {
            get => GetValue<SettingsCacheFolder>();
            set => SetValue(value);
        }

        /// <summary>
        /// The load and change handlers copy this value to LicenseManager.SupportKey. The legacy
        /// XML path writes the license manager directly and leaves this stored value unchanged.
        /// </summary>
        [DataMember]
        public string SupportKey
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Static, so it applies to every instance. When true, the TelemetryScope setter stores
        /// OptInButUseGlobalScope in place of the requested scope and does not call SetGlobalScope.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static bool TelemetryScopeIsSetFromOutside { get; set; } = false;

        [DataMember, System.ComponentModel.DefaultValue(TelemetryScope.GlobalOptOut), CitaviSettingsProperty(false)]
        public TelemetryScope TelemetryScope
        {
            get => GetValue<TelemetryScope>();
            // The requested value is stored first. When the client is not a desktop client, the
            // setter returns at once, so that value stays as given and the admin check below is
            // skipped.
            set
            {
                SetValue(value);
                if (!(Telemetry.Client is IDesktopTelemetryClient desktopClient))
                {
                    return;
                }
                // Admin override: a GlobalOptIn request while DisableCeip is set ends with
                // GlobalOptOut on the client, in the stored value and in ResetTelemetryScope. For
                // example, choosing GlobalOptIn here leaves all three at GlobalOptOut.
                if (value == TelemetryScope.GlobalOptIn && AdminSettings.DisableCeip)
                {
                    desktopClient.SetGlobalScope(TelemetryScope.GlobalOptOut);
                    ResetTelemetryScope = TelemetryScope.GlobalOptOut;
                    SetValue(TelemetryScope.GlobalOptOut);
                    return;
                }

                // The requested scope is kept in ResetTelemetryScope, except
                // OptInButUseGlobalScope itself, while the stored value is pinned to
                // OptInButUseGlobalScope.
                if (TelemetryScopeIsSetFromOutside)
                {
                    SetValue(TelemetryScope.OptInButUseGlobalScope);
                    if (value != TelemetryScope.OptInButUseGlobalScope)
                    {
                        ResetTelemetryScope = value;
                    }
                }
                else
                {
                    // In the normal case the client's global scope follows the request, and the
                    // value is stored again after that call.
                    desktopClient.SetGlobalScope(value);
                    SetValue(value);
                    if (value != TelemetryScope.OptInButUseGlobalScope)
                    {
                        ResetTelemetryScope = value;
                    }
                }
            }
        }

        /// <summary>
        /// A failed read is logged and treated as missing. A stored culture is returned without
        /// being checked against the installed cultures.
        /// </summary>
        [DataMember, CitaviSettingsProperty(false)]
        public CultureInfo UICulture
        {
            get
            {
                CultureInfo cultureInfo = null;
                try
                {
                    cultureInfo = GetValue<CultureInfo>();
                }
                catch (Exception ex)
                {
                    ex.TrackException(SeverityLevel.Error);
                }
                // With nothing stored, the thread's UI culture is matched by exact name among the
                // installed UI cultures, then by two-letter language name, then falls back to
                // "en". The result is written back. For example, de-AT with only "de" installed
                // yields "de".
                if (cultureInfo == null)
                {
                    var currentCultureName = Thread.CurrentThread.CurrentUICulture.Name;
                    cultureInfo = CitaviEngine.InstalledUICultures.FirstOrDefault(item => item.Name.Equals(currentCultureName, StringComparison.Ordinal));
                    if (cultureInfo == null)
                    {
                        currentCultureName = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
                        cultureInfo = CitaviEngine.InstalledUICultures.FirstOrDefault(item => item.Name.Equals(currentCultureName, StringComparison.Ordinal));
                        if (cultureInfo == null)
                        {
                            cultureInfo = CultureInfo.GetCultureInfo("en");
                        }
                    }
                    SetValue(cultureInfo);
                }
                return cultureInfo;
            }
            set
            {
                // Null stands for the thread's current UI culture. The same three-step match
                // follows, so only an installed culture or "en" is ever stored through this
                // setter.
                if(value == null) value = Thread.CurrentThread.CurrentUICulture;
                var currentCultureName = value?.Name;
                var cultureInfo = CitaviEngine.InstalledUICultures.FirstOrDefault(item => item.Name.Equals(currentCultureName, StringComparison.Ordinal));
                if (cultureInfo == null)
                {
                    currentCultureName = value?.TwoLetterISOLanguageName;
                    cultureInfo = CitaviEngine.InstalledUICultures.FirstOrDefault(item => item.Name.Equals(currentCultureName, StringComparison.Ordinal));
                    if (cultureInfo == null)
                    {
                        cultureInfo = CultureInfo.GetCultureInfo("en");
                    }
                }
                SetValue(cultureInfo);
            }
        }

        [DataMember]
        public bool UseRelativePaths
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// The user's initials, as entered in the initials dialog.
        /// </summary>
        [DataMember]
        public string Initials
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// The getter caches in a field and reads the store only while the field is null or empty.
        /// If the store is empty too, a name is built from the operating system account and written
        /// back.
        /// </summary>
        [DataMember]
        public string UserName
        {
            get
            {
                if (String.IsNullOrEmpty(_userName))
                {
                    _userName = GetValue<string>();
                }
                if (String.IsNullOrEmpty(_userName))
                {
                    GenerateUserName();
                    SetValue(_userName);
                }
                return _userName;
            }
            set
            {
                // The early return applies only to a non-empty value equal to the cache. Null or
                // empty is always stored, and the next read then generates a name again.
                if (!String.IsNullOrEmpty(value) && value.Equals(_userName, StringComparison.Ordinal)) return;
                _userName = value;
                SetValue(value);
            }
        }

        /// <summary>
        /// Declared default is Release. Each read overwrites the backing field with the stored
        /// value, and the setter compares against that field.
        /// </summary>
        [DataMember, System.ComponentModel.DefaultValue(BuildType.Release)]
        public BuildType UpdateChannel
        {
            get
            {
                _updateChannel = GetValue<BuildType>();
                return _updateChannel;
            }
            set
            {
                // The comparison uses the field last filled by the getter or setter, which starts
                // as Release.
                if (_updateChannel == value)
                {
                    return;
                }
                _updateChannel = value;
                SetValue(value);
            }
        }

        #endregion Public Properties

        #region Private Methods

        /// <summary>
        /// Splits the operating system account name on spaces and dots, dropping empty pieces, and
        /// upper-cases the first letter of each piece. The pieces are joined with single spaces, so
        /// "jane.doe" becomes "Jane Doe".
        /// </summary>
        private void GenerateUserName()
        {
            var parts = System.Environment.UserName.Split(new[] { ' ', '.' }, StringSplitOptions.RemoveEmptyEntries);
            var name = new System.Text.StringBuilder();
            foreach (var part in parts)
            {
                name.Append(" ");
                name.Append(part[0].ToString().ToUpper());
                name.Append(part.Substring(1));
            }
            // Drops the space appended before the first piece. This relies on at least one piece,
            // since Remove on an empty builder throws ArgumentOutOfRangeException.
            name.Remove(0, 1);
            _userName = name.ToString();
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// DateTime.MinValue means no date. With neither name nor date the result is
        /// Resources.Strings.NA; with only one of them, it is that one alone; otherwise it is
        /// "name, date".
        /// </summary>
        public string GetCreationOrModificationText(string by, DateTime on)
        {
            // The ISO-style fallback applies only when the stored format is empty, which the
            // DateTimeFormat setter itself never stores.
            var dateTime = on == DateTime.MinValue ?
              null :
              String.IsNullOrEmpty(DateTimeFormat) ? on.ToString("yyyy-MM-dd") : on.ToString(DateTimeFormat);

            if (String.IsNullOrEmpty(by))
            {
                if (String.IsNullOrEmpty(dateTime)) return Resources.Strings.NA;
                return dateTime;
            }

            if (String.IsNullOrEmpty(dateTime)) return by.Replace(' ', '\u00A0').Trim();

            return by.Replace(' ', '\u00A0').Trim() + ", " + dateTime;
        }

        #region Load Citavi 1-4 settings

        /// <summary>
        /// Each case consumes its own element. Unknown names match no case and are passed over when
        /// ReadToElement moves on to the next element.
        /// </summary>
        internal void LoadC4Settings(System.Xml.XmlReader r, Version version)
        {
            var isOnElement = false;
            // isOnElement is set when a case has already advanced onto the next element. The loop
            // then handles that element without reading past it.
            while (isOnElement || System.Xml.XmlReaderUtility.ReadToElement(r))
            {
                isOnElement = false;
                switch (r.Name)
                {
                    case "AzureAuthenticationToken":
                        AzureAuthenticationToken = r.ReadElementContentAsString();
                        break;

                    case "DateTimeFormat":
                        try
                        {
                            var tempFormat = r.ReadElementContentAsString();
                            DateTimeFormat = tempFormat;
                        }
                        catch (Exception ex)
                        {
                            ex.TrackException(SeverityLevel.Warning);
                        }
                        break;

                    // Reads the family name, then scans the following elements for
                    // DefaultFontSizeForRtf. A size outside 8 to 20 becomes 9. When the family is
                    // empty or not installed, only a size other than 9 is applied, using the
                    // family of Environment.DefaultFont; for example, an unknown family with size
                    // 12 gives that family at 12 points. The result goes to
                    // Environment.DefaultFontForRtf, not to the stored DefaultFontForRtf setting.
                    case "DefaultFontNameForRtf":
                        var defaultFontFamilyNameForRtf = r.ReadElementContentAsString();
                        while (r.Read())
                        {
                            if (r.NodeType == System.Xml.XmlNodeType.Element)
                            {
                                if (r.Name == "DefaultFontSizeForRtf")
                                {
                                    var defaultFontSizeForRtf = r.ReadElementContentAsFloat();
                                    if (defaultFontSizeForRtf < 8f || defaultFontSizeForRtf > 20f)
                                    {
                                        defaultFontSizeForRtf = 9f;
                                    }
                                    if (String.IsNullOrEmpty(defaultFontFamilyNameForRtf) || !Environment.IsFontFamilyInstalled(defaultFontFamilyNameForRtf))
                                    {
                                        if (defaultFontSizeForRtf != 9f)
                                        {
                                            Environment.DefaultFontForRtf = Environment.CreateFont(Environment.DefaultFont.Name, defaultFontSizeForRtf);
                                        }
                                    }
                                    else
                                    {
                                        Environment.DefaultFontForRtf = Environment.CreateFont(defaultFontFamilyNameForRtf, defaultFontSizeForRtf);
                                    }
                                }
                                else
                                {
                                    // Any other element ends the scan with the reader already on
                                    // it, so the outer loop handles it next.
                                    isOnElement = true;
                                    break;
                                }
                            }
                        }
                        break;

                    case "IncludeOriginalPublicationForYearResolved":
                        IncludeOriginalPublicationForYearResolved = r.ReadElementContentAsBoolean();
                        break;

                    // Every KnownProject subtree is parsed with the given version. Only
                    // DesktopSQLite entries are kept, as LegacyKnownProjects. Reading
                    // KnownProjects here creates and stores an empty collection if none exists
                    // yet.
                    case "KnownProjects":
                        var projects = new List<KnownProject>();
                        using (var sub = r.ReadSubtree())
                        {
                            while (sub.ReadToFollowing("KnownProject"))
                            {
                                using (var sub2 = sub.ReadSubtree())
                                {
                                    projects.Add(new KnownProject(sub2, version));
                                }
                            }
                        }
                        KnownProjects.LegacyKnownProjects = projects.Where(kp => kp.ProjectType == ProjectType.DesktopSQLite).ToList();
                        break;

                    case "NextLicenseExpiryWarning":
                        var nextVersionWarning = r.ReadElementContentAsString();
                        var tempIndex = 0;
                        var temYear = 0;
                        var tempMonth = 0;
                        var tempDay = 0;
                        // Counts runs of digits. Exactly three are taken as year, month and day in
                        // that order; any other count sets the warning to the current time.
                        // Numbers out of range make int.Parse or the DateTime constructor throw,
                        // and nothing in this case catches it.
                        var numberOfFilledSlotsInTuple = Regex.Matches(nextVersionWarning, @"\d+");
                        if (numberOfFilledSlotsInTuple.Count != 3)
                        {
                            NextLicenseExpiryWarning = DateTime.Now;
                            break;
                        }
                        foreach (Match match in numberOfFilledSlotsInTuple)
                        {
                            if (tempIndex == 0)
                            {
                                temYear = int.Parse(match.Value);
                            }
                            else if (tempIndex == 1)
                            {
                                tempMonth = int.Parse(match.Value);
                            }
                            else if (tempIndex == 2)
                            {
                                tempDay = int.Parse(match.Value);
                            }
                            tempIndex++;
                        }
                        NextLicenseExpiryWarning = new DateTime(temYear, tempMonth, tempDay);
                        break;

                    case "SupportKey":
                        // Sets the license manager directly rather than through the SupportKey
                        // property, so the stored setting is not written here.
                        LicenseManager.SupportKey = r.ReadElementContentAsString();
                        break;

                    case "UICulture":
                        CultureInfo cultureInfo;
                        try
                        {
                            // An unknown culture name makes GetCultureInfo throw. The catch below
                            // maps that to "en". The UICulture setter then runs the same matching
                            // again on the result.
                            var requestedCulture = CultureInfo.GetCultureInfo(r.ReadElementContentAsString());
                            var currentCultureName = requestedCulture.Name;
                            cultureInfo = CitaviEngine.InstalledUICultures.FirstOrDefault(item => item.Name.Equals(currentCultureName, StringComparison.Ordinal));
                            if (cultureInfo == null)
                            {
                                currentCultureName = requestedCulture.TwoLetterISOLanguageName;
                                cultureInfo = CitaviEngine.InstalledUICultures.FirstOrDefault(item => item.Name.Equals(currentCultureName, StringComparison.Ordinal));
                                if (cultureInfo == null)
                                {
                                    cultureInfo = CultureInfo.GetCultureInfo("en");
                                }
                            }
                        }
                        catch
                        {
                            cultureInfo = CultureInfo.GetCultureInfo("en");
                        }
                        UICulture = cultureInfo;
                        break;

                    case "UseRelativePaths":
                        UseRelativePaths = r.ReadElementContentAsBoolean();
                        break;

                    case "UserName":
                        // Writes only the field, so the name is held for this session and is not
                        // passed to SetValue.
                        _userName = r.ReadElementContentAsString();
                        break;

                    case "UpdateChannel":
                        // A name that does not parse as a BuildType leaves the current update
                        // channel unchanged.
                        if (Enum.TryParse(r.ReadElementContentAsString(), out BuildType updateChannel))
                        {
                            UpdateChannel = updateChannel;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Keeps the first 50 entries in the collection's enumeration order. Nothing is trimmed if
        /// the collection was never loaded into the field.
        /// </summary>
        internal void ValidateKnownProjects()
        {
            if (_knownProjects != null && _knownProjects.Count() > 50)
            {
                _knownProjects.ReplaceBy(_knownProjects.Take(50));
            }
        }

        #endregion Load Citavi 1-4 settings
        #endregion Public Methods
        /// <summary>
        /// Starts at Release, matching the property's declared default.
        /// </summary>
        private BuildType _updateChannel = BuildType.Release;

        /// <summary>
        /// Every save through this override trims the known-project list to 50 entries before the
        /// base class writes anything.
        /// </summary>
        public override System.Threading.Tasks.Task SaveAsync(bool ignoreDirtyState, CancellationToken cancellationToken = default)
        {
            ValidateKnownProjects();
            return base.SaveAsync(ignoreDirtyState, cancellationToken);
        }
    }
}
