/*
 * Builds the application's license state, either from an encrypted license file or from a user
 * name, organization and key, and combines it with a database-server license that can override
 * several values. The parameterless constructor finds a file with FindLicensePath, decrypts it in
 * Load with the key that matches its extension, and fills the fields in Read. The key constructor
 * instead has Validate recompute the expected key in GetKeyPrivate for each candidate license
 * type, permission and version until one matches. Both paths fall back to Reset, which turns the
 * instance into a free license. Save writes the current state back as XML encrypted with the C5
 * key.
 */
namespace ZenlaNia.Citavi.Licensing;

using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;

using Environment = ZenlaNia.Environment;

public partial class License
{
    public DbServerLicenseType DbServerLicenseType
    {
        get
        {
            // With no SqlServerInfo there is no database-server license, so the answer is Free
            // without waiting.
            if (SqlServerInfo == null) return DbServerLicenseType.Free;
            // Blocks the calling thread, polling every 50 ms, until SqlServerInfo finishes
            // initializing; a failed initialization is also reported as Free.
            while(SqlServerInfo.Initializing)
                Thread.Sleep(50);
            return !SqlServerInfo.Success ? DbServerLicenseType.Free : SqlServerInfo.LicenseType;
        }
    }

    public DateTime ExpiryDate
    {
        get
        {
            // An expiry date from the file or key takes precedence, so the database-server license
            // is consulted only when none is set.
            if (_expiryDate != Environment.NullDate || SqlServerInfo == null)
                return _expiryDate;
            while(SqlServerInfo.Initializing)
                Thread.Sleep(50);
            if (SqlServerInfo == null || SqlServerInfo.License == null) return _expiryDate;
            if (!SqlServerInfo.Success) return _expiryDate;
            // A database-server license without an expiry date maps to Environment.NullDate, the
            // same "no date" marker used for _expiryDate.
            return SqlServerInfo.License.ExpiryDate ?? Environment.NullDate;
        }
    }
    /// <summary>
    /// Set only by Reset, so it is true only after a file or key was rejected because its date had
    /// passed.
    /// </summary>
    public bool HasExpired { get; private set; }

    internal LicenseLocationType LicenseLocationType
    {
        get => _licenseLocationType;
        private set
        {
            _licenseLocationType = value;
            Telemetry.TrackTrace("License > Setting LicenseLocationType",
                                 SeverityLevel.Verbose,
                                 ("LicenseLocationType", LicenseLocationType));
        }
    }

    public LicenseType LicenseType
    {
        get => _licenseType;
        private set
        {
            _licenseType = value;
            Telemetry.TrackTrace("License > Setting LicenseType", SeverityLevel.Verbose, ("LicenseType", LicenseType));
        }
    }

    public CitaviLicenseVersion LicenseVersion { get; private set; }

    public string Organization
    {
        get
        {
            if (!string.IsNullOrEmpty(_organization) || SqlServerInfo == null)
                return _organization;
            while(SqlServerInfo.Initializing)
                Thread.Sleep(50);
            if (SqlServerInfo == null || SqlServerInfo.License == null) return _organization;
            return !SqlServerInfo.Success ? _organization : SqlServerInfo.License.Organization;
        }
        private set => _organization = value;
    }

    public LicensePermission Permission { get; private set; }

    public string ProductId
    {
        get
        {
            // Free licenses report the organization of a non-free database-server license as their
            // product id, or an empty string when that license is free too.
            if (LicenseType == LicenseType.Free)
                return DbServerLicenseType != DbServerLicenseType.Free ? SqlServerInfo.License.Organization : string.Empty;
            return _productId;
        }
    }
    /// <summary>
    /// Assigned from outside this class; the DbServerLicenseType, ExpiryDate and Organization
    /// getters wait on its Initializing flag before reading it.
    /// </summary>
    internal SqlServerInfo SqlServerInfo
    {
        get;
        set;
    }

    public string SupportCode
    {
        get
        {
            // A support code is only produced when either the local license or the database-server
            // license is non-free.
            if (LicenseType == LicenseType.Free && DbServerLicenseType == DbServerLicenseType.Free)
                return string.Empty;

            if (string.IsNullOrEmpty(_supportCode))
            {
                // The first three components of the informational version, with the dots removed,
                // form the first segment.
                var versionString = Environment.InformationalVersion.ToString(3).Replace(".", string.Empty);
                var osString = System.Environment.OSVersion.Version.ToString(2).Replace(".", string.Empty);
                // The support key is generated once and reused, so repeated reads of SupportCode
                // give the same value within one instance.
                if (string.IsNullOrEmpty(_supportKey))
                    _supportKey = GenerateSupportKey();
                // The database-server license type wins over the local one when it is non-free,
                // and its name selects the prefix in GeneratePrefix.
                var licenseType = DbServerLicenseType != DbServerLicenseType.Free ? DbServerLicenseType.ToString() : LicenseType.ToString();
                // The result is cached, so later changes to the license do not alter the code
                // already returned.
                _supportCode = $"{versionString}-{osString}-{_supportKey}-{GeneratePrefix(licenseType, (_expiryDate != Environment.NullDate))}";
            }
            return _supportCode;
        }
    }

    internal string SupportKey
    {
        get => _supportKey;
        set => _supportKey = value;
    }

    public string UserName { get; private set; }

    public LicenseValidationResult ValidationResult { get; private set; }

    /// <summary>
    /// Key material per license version: the key strings encrypt the license file in Load and Save
    /// and the DES product ids, while the salts feed the MD5 key hashes in GetKeyPrivate, GetKeyV2
    /// and GetKeyV2Pro.
    /// </summary>
    static string _keyStringV5 = "KEY_V5_PLACEHOLDER";
    static string _saltV5 = "SALT_V5_PLACEHOLDER";

    static string _keyStringV4 = "KEY_V4_PLACEHOLDER";
    static string _saltV4 = "SALT_V4_PLACEHOLDER";

    static string _keyStringV3 = "KEY_V3_PLACEHOLDER";
    static string _saltV3 = "SALT_V3_PLACEHOLDER";

    static string _keyStringV2 = "KEY_V2_PLACEHOLDER";
    static string _saltV2 = "SALT_V2_PLACEHOLDER";

    /// <summary>
    /// Path of the file this license came from or was last saved to; Save reuses its file name.
    /// </summary>
    string _licensePath;
    /// <summary>
    /// Current file name; FindLicensePath also searches for older .dat4 and .dat3 names.
    /// </summary>
    const string _licenseFileName = "Common.dat5";
    const string _licenseFileExtenstions = ".dat5";
    LicenseLocationType _licenseLocationType;
    LicenseType _licenseType;
    string _organization;
    string _productId;

    /// <summary>
    /// Environment.NullDate means "no expiry date". Read, GetKeyPrivate and WriteXml all test
    /// against this value.
    /// </summary>
    DateTime _expiryDate = Environment.NullDate;

    string _supportCode;
    string _supportKey;

    /// <summary>
    /// Loads the license from disk. Any exception is logged and turns the instance into a free
    /// license instead of being thrown.
    /// </summary>
    internal License()
    {
        try
        {
            // The location type is stored even when no file is found, in which case it is Unknown.
            var path = FindLicensePath(out var locationType);
            LicenseLocationType = locationType;
            if (string.IsNullOrEmpty(path))
            {
                Telemetry.TrackTrace("No license file found.");
                Reset(false);
            }
            else
            {
                Telemetry.TrackTrace("License file found. Trying to load.", SeverityLevel.Information, ("filePath", path));
                Load(path);
                // _licensePath is set only after Load succeeds, so a failed load leaves it empty.
                _licensePath = path;
                // The license counts as expired when its date is today or earlier. For example, an
                // expiry of today is less than tomorrow, so Reset(true) runs.
                if (!(_expiryDate < DateTime.Today.AddDays(1.0))) return;
                Telemetry.TrackTrace("License has expired");
                Reset(true);
            }
        }
        catch (Exception ex)
        {
            Reset(false);
            Telemetry.TrackException(ex, SeverityLevel.Warning);
        }
    }

    /// <summary>
    /// Searches for the license file in a fixed order and returns the first path that exists, or
    /// null. For the current .dat5 name, a removable drive checks the application folder before
    /// AppData, and other drives check AppData first. The legacy names come next: Common.dat4,
    /// Common2.dat3 and Common.dat3, each in both places. The matching location type is returned
    /// through locationType.
    /// </summary>
    string FindLicensePath(out LicenseLocationType locationType)
    {
        var appData = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                                   "ZenlaNia Software");
        var currentLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        string path;
        // The drive type of the folder holding the executing assembly decides which folder is
        // searched first for the current file.
        if (Path2.GetDriveType(currentLocation) == DriveType.Removable)
        {
            path = Path.Combine(currentLocation, _licenseFileName);
            if (File.Exists(path))
            {
                locationType = LicenseLocationType.RemovableDriveApplicationFolder;
                return path;
            }
            path = Path.Combine(appData, _licenseFileName);
            if (File.Exists(path))
            {
                locationType = LicenseLocationType.AppData;
                return path;
            }
        }
        else
        {
            path = Path.Combine(appData, _licenseFileName);
            if (File.Exists(path))
            {
                locationType = LicenseLocationType.AppData;
                return path;
            }
            path = Path.Combine(currentLocation, _licenseFileName);
            if (File.Exists(path))
            {
                locationType = LicenseLocationType.ApplicationFolder;
                return path;
            }
        }
        // For legacy files in the application folder, the drive type of the file itself chooses
        // between the removable and the fixed application-folder location.
        path = Path.Combine(currentLocation, "Common.dat4");
        if (File.Exists(path))
        {
            locationType = Path2.GetDriveType(path) == DriveType.Removable
                               ? LicenseLocationType.RemovableDriveApplicationFolder
                               : LicenseLocationType.ApplicationFolder;
            return path;
        }
        path = Path.Combine(appData, "Common.dat4");
        if (File.Exists(path))
        {
            locationType = LicenseLocationType.AppData;
            return path;
        }
        path = Path.Combine(appData, "Common2.dat3");
        if (File.Exists(path))
        {
            locationType = LicenseLocationType.AppData;
            return path;
        }
        path = Path.Combine(currentLocation, "Common2.dat3");
        if (File.Exists(path))
        {
            locationType = Path2.GetDriveType(path) == DriveType.Removable
                               ? LicenseLocationType.RemovableDriveApplicationFolder
                               : LicenseLocationType.ApplicationFolder;
            return path;
        }
        path = Path.Combine(currentLocation, "Common.dat3");
        if (File.Exists(path))
        {
            locationType = Path2.GetDriveType(path) == DriveType.Removable
                               ? LicenseLocationType.RemovableDriveApplicationFolder
                               : LicenseLocationType.ApplicationFolder;
            return path;
        }
        path = Path.Combine(appData, "Common.dat3");
        if (File.Exists(path))
        {
            locationType = LicenseLocationType.AppData;
            return path;
        }
        
        // Unknown together with null tells the constructor that no license file exists.
        locationType = LicenseLocationType.Unknown;
        return null;
    }

    /// <summary>
    /// A key without an expiry date, marked by Environment.NullDate.
    /// </summary>
    internal License(string userName, string organization, string key) : this(
        userName, organization, Environment.NullDate, key)
    {
    }

    internal License(string userName, string organization, DateTime expiryDate, string key)
    {
        // Expiry is checked before the key: a date of today or earlier marks the license expired
        // without validating anything.
        if (expiryDate < DateTime.Today.AddDays(1.0))
        {
            Telemetry.TrackTrace("License has expired");
            Reset(true);
        }
        else
        {
            try
            {
                // Name and organization are cleaned before validation, because GetKeyPrivate
                // hashes these exact strings.
                UserName = StringUtility.Clean(userName, IllegalCharacters.Whitespace);
                Organization = StringUtility.Clean(organization, IllegalCharacters.Whitespace);
                _expiryDate = expiryDate;
                // Dashes and surrounding spaces are removed so that grouped input matches the
                // generated form. For example, "5K12-3456-7890-12" becomes "5K123456789012".
                key = key.Replace("-", string.Empty).Trim();
                Validate(key);
            }
            catch
            {
                // Unlike the file constructor, this resets to free and then rethrows, so the
                // caller sees the failure.
                Reset(false);
                throw;
            }
        }
    }

    static string GetKey(string userName, string organization, DateTime expiryDate, LicenseType licenseType, LicensePermission permissions, CitaviLicenseVersion citaviLicenseVersion = CitaviLicenseVersion.C5)
    {
        return GetKeyPrivate(userName, organization, expiryDate, licenseType.ToString(), permissions, citaviLicenseVersion);
    }

    /// <summary>
    /// Derives the expected key string for a license type, permission and version. Expiry date,
    /// type suffix and permission are appended to the organization, the result is hashed with MD5
    /// and a per-version salt, and the hash characters become decimal digits. The return value is a
    /// prefix plus 12 digits, or an empty string for Free.
    /// </summary>
    static string GetKeyPrivate(string userName, string organization, DateTime expiryDate,
        string licenseType, LicensePermission permissions, CitaviLicenseVersion citaviLicenseVersion = CitaviLicenseVersion.C5)
    {
        // Free licenses have no key, so an empty string is expected for them.
        if (licenseType == LicenseType.Free.ToString())
            return string.Empty;
        // C2 keys use a different scheme that includes the expiry date directly, so they are
        // handled before the organization is modified.
        if (citaviLicenseVersion == CitaviLicenseVersion.C2)
            return GetKeyV2(userName, organization, expiryDate);
        // A dated key hashes the date in invariant yyyy-MM-dd form, so the same user gets
        // different keys for different expiry dates.
        if (expiryDate != Environment.NullDate)
            organization = organization + expiryDate.ToString("yyyy-MM-dd");
        switch (licenseType)
        {
            // Team appends "CTeam", Pro appends nothing, and any other type appends its own name.
            // A user's Pro and Team keys therefore hash different strings.
            case "Team":
                organization = organization + "CTeam";
                break;
            case "Pro":
                break;
            default:
                organization += licenseType;
                break;
        }
        // Only this permission changes the hashed text; it appends its enum name.
        if (permissions == LicensePermission.OnlineRequestCredentialExport)
            organization += permissions;

        var hash = new Hash(Hash.Provider.MD5);
        var data = new Data(userName + organization);
        Data salt = null;
        // Versions other than C3, C4 and C5 leave the salt null.
        switch (citaviLicenseVersion)
        {
            case CitaviLicenseVersion.C3:
                salt = new Data(_saltV3);
                break;
            case CitaviLicenseVersion.C4:
                salt = new Data(_saltV4);
                break;
            case CitaviLicenseVersion.C5:
                salt = new Data(_saltV5);
                break;
        }
        // Each character of the hash text is written as its decimal character code. For example,
        // 'a' becomes "97", which lengthens the text well beyond 12 digits in the usual case.
        var sum = hash.Calculate(data, salt).Text;
        var stringBuilder = new StringBuilder();
        foreach (var c in sum)
            stringBuilder.Append((int)c);
        // When fewer than 12 digits came out, a running total of the character codes of the digits
        // is appended until the text is long enough. The total is not reset between rounds:
        // starting from "97", it becomes 57+55=112, giving "97112".
        if (stringBuilder.Length < 12)
        {
            var num = 0;
            while (stringBuilder.Length < 12)
            {
                for (var index = 0; index < stringBuilder.Length; ++index)
                    num += stringBuilder[index];
                stringBuilder.Append(num);
            }
        }
        // Only the first 12 digits are used. For example, a Pro C5 key with no expiry date is "5K"
        // followed by those digits.
        return GeneratePrefix(licenseType, (expiryDate != Environment.NullDate), citaviLicenseVersion) + stringBuilder.ToString(0, 12);
    }

    /// <summary>
    /// Hashes the user name and organization with the V2 salt, with the yyyy-MM-dd expiry date
    /// placed between them when one is set. The MD5 text then goes through GetHashCode32, and its
    /// absolute value is returned as a decimal string.
    /// </summary>
    static string GetKeyV2(string userName, string organization, DateTime expiryDate)
    {
        var hash = new Hash(Hash.Provider.MD5);
        Data data;
        if (expiryDate != Environment.NullDate)
            data = new Data(userName + expiryDate.ToString("yyyy-MM-dd") + organization);
        else
            data = new Data(userName + organization);
        var salt = new Data(_saltV2);
        var sum = hash.Calculate(data, salt).Text;
        return Math.Abs(GetHashCode32(sum)).ToString();
    }

    /// <summary>
    /// The same scheme as GetKeyV2 but without any date, so a key issued without a date still
    /// matches when an expiry date is present.
    /// </summary>
    static string GetKeyV2Pro(string userName, string organization)
    {
        var hash = new Hash(Hash.Provider.MD5);
        var data = new Data(userName + organization);
        var salt = new Data(_saltV2);
        var sum = hash.Calculate(data, salt).Text;
        return Math.Abs(GetHashCode32(sum)).ToString();
    }

    /// <summary>
    /// Maps a license type name and version to the key prefix that GetKeyPrivate puts in front of
    /// the digits, and that SupportCode uses. Callers pass whether an expiry date is set as
    /// isSiteLicense, which switches K/R/T forms to S/M/X forms. Unknown types, Free, and Pro under
    /// C2 give no prefix.
    /// </summary>
    static string GeneratePrefix(string licenseType, bool isSiteLicense, CitaviLicenseVersion citaviLicenseVersion = CitaviLicenseVersion.C5)
    {
        switch (licenseType)
        {
            case "Concurrent":
                return !isSiteLicense ? "5KC" : "5SC";
            case "Pro":
                switch (citaviLicenseVersion)
                {
                    case CitaviLicenseVersion.C2:
                        return string.Empty;
                    case CitaviLicenseVersion.C3:
                        return !isSiteLicense ? "3K" : "3S";
                    case CitaviLicenseVersion.C4:
                        return !isSiteLicense ? "4K" : "4S";
                    default:
                        return !isSiteLicense ? "5K" : "5S";
                }
            case "Reader":
                // Any version other than C3, including C5, gives the 4R or 4M prefix for Reader.
                return citaviLicenseVersion != CitaviLicenseVersion.C3 ? (!isSiteLicense ? "4R" : "4M") :
                    !isSiteLicense ? "3R" : "3M";
            case "PerSeat":
                return !isSiteLicense ? "5KPS" : "5SPS";
            case "Team":
                // As with Reader, Team uses the 4-series prefix for every version except C3.
                if (citaviLicenseVersion != CitaviLicenseVersion.C3)
                    return !isSiteLicense ? "4T" : "4X";
                return !isSiteLicense ? "3T" : "3X";
            case "UpgradeC3ProTeam":
                return "3U";
            case "UpgradeC3ProC4Pro":
                return "4UP3P4";
            case "UpgradeC3TeamC4Team":
                return "4UT3T4";
            case "UpgradeC3ReaderC4Reader":
                return "4UR3R4";
            case "UpgradeC3ProC4Team":
                return "4UP3T4";
            case "UpgradeC4ProC4Team":
                return "4UP4T4";
            case "Free":
                return string.Empty;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Builds three random letters and a number that completes their sum to 100. random.Next(1, 26)
    /// yields 1 to 25, so the letters are 'A' to 'Y' and the number is between 25 and 97. For
    /// example, values 1, 2 and 3 give "ABC94".
    /// </summary>
    static string GenerateSupportKey()
    {
        var stringBuilder = new StringBuilder();
        try
        {
            var random = new Random();
            var num = 100;
            for (var index = 0; index < 4; ++index)
            {
                if (index < 3)
                {
                    var i = random.Next(1, 26);
                    stringBuilder.Append((char)(i + 64));
                    num -= i;
                }
                else
                    stringBuilder.Append(num);
            }
        }
        catch(Exception ex)
        {
            Telemetry.TrackException(ex);
            // A fixed fallback keeps SupportCode working even if generation throws.
            return "00000";
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Encrypts the key text with DES under the C5 key string and returns the ciphertext as hex.
    /// </summary>
    static string GetProductId(string key)
    {
        var symmetric = new Symmetric(Symmetric.Provider.DES, true);
        symmetric.KeySizeBits = 64;
        symmetric.Key = new Data(_keyStringV5);
        return symmetric.Encrypt(new Data(key)).Hex;
    }

    /// <summary>
    /// Like the single-argument overload, but the DES key follows the license version. For C2, no
    /// key is assigned here.
    /// </summary>
    static string GetProductId(string key, CitaviLicenseVersion citaviLicenseVersion)
    {
        var symmetric = new Symmetric(Symmetric.Provider.DES, true);
        symmetric.KeySizeBits = 64;
        switch (citaviLicenseVersion)
        {
            case CitaviLicenseVersion.C3:
                symmetric.Key = new Data(_keyStringV3);
                break;
            case CitaviLicenseVersion.C4:
                symmetric.Key = new Data(_keyStringV4);
                break;
            case CitaviLicenseVersion.C5:
                symmetric.Key = new Data(_keyStringV5);
                break;
        }
        return symmetric.Encrypt(new Data(key)).Hex;
    }

    /// <summary>
    /// The DES product id for the C2 scheme, using the V2 key string.
    /// </summary>
    static string GetProductIdV2(string key)
    {
        var symmetric = new Symmetric(Symmetric.Provider.DES, true);
        symmetric.KeySizeBits = 64;
        symmetric.Key = new Data(_keyStringV2);
        return symmetric.Encrypt(new Data(key)).Hex;
    }

    /// <summary>
    /// Decrypts the file with Rijndael, using the key string that the file extension selects, and
    /// parses the resulting XML with Read. It also records which license version the file belongs
    /// to.
    /// </summary>
    void Load(string filePath)
    {
        using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
        {
            // The whole file is read into memory, because it is decrypted as a single block.
            var numArray = new byte[fileStream.Length];
            fileStream.Read(numArray, 0, (int) fileStream.Length);

            var symmetric = new Symmetric(Symmetric.Provider.Rijndael, true);
            bool isOld=false;
            // Common2.dat3 also has the .dat3 extension, so both legacy names use the V3 key;
            // every other extension is treated as C5.
            switch (Path.GetExtension(filePath).ToLowerInvariant())
            {
                case ".dat3":
                    symmetric.Key = new Data(_keyStringV3);
                    isOld = true;
                    LicenseVersion = CitaviLicenseVersion.C3;
                    break;
                case ".dat4":
                    symmetric.Key = new Data(_keyStringV4);
                    isOld = true;
                    LicenseVersion = CitaviLicenseVersion.C4;
                    break;
                default:
                    symmetric.Key = new Data(_keyStringV5);
                    LicenseVersion = CitaviLicenseVersion.C5;
                    break;
            }
            numArray = symmetric.Decrypt(new Data(numArray)).Bytes;
            using (var memoryStream = new MemoryStream(numArray))
            {
                using (var xmlReader = XmlReader.Create(memoryStream))
                {
                    Read(xmlReader);
                    // Files from the older versions are kept only when they carry an expiry date;
                    // undated .dat3 or .dat4 licenses are reset to free, not expired.
                    if (!isOld)
                        return;
                    if (_expiryDate != Environment.NullDate)
                        return;
                    Reset(false);
                }
            }
        }
    }

    /// <summary>
    /// Walks the children of the root element and copies the known elements into the license
    /// fields; unknown elements are skipped. Each ReadElementContentAsString leaves the reader on
    /// the node after the element, and the loop's Read then moves one node further. Elements are
    /// therefore expected to be separated by whitespace nodes, as the indented output of WriteXml
    /// provides.
    /// </summary>
    void Read(XmlReader r)
    {
        // Positions the reader on the root element and then steps inside it. The loop ends when
        // the reader returns to depth 0, the root's end tag.
        r.MoveToContent();
        r.MoveToFirstAttribute();
        r.MoveToElement();
        r.Read();
        while (r.Depth != 0)
        {
            r.Read();
            if (r.NodeType == XmlNodeType.Element)
            {
                switch (r.Name)
                {
                    case "Expires":
                    case "ExpiryDate":
                        var formatInfo = DateTimeFormatInfo.InvariantInfo;
                        // Parsed with the invariant culture to match the format WriteXml writes.
                        // Both the old and the new element name are accepted.
                        _expiryDate = DateTime.Parse(r.ReadElementContentAsString(), formatInfo);
                        // A minimum date in the file is converted to the NullDate marker, so it
                        // means "no expiry".
                        if (!(_expiryDate == DateTime.MinValue))
                            continue;
                        _expiryDate = Environment.NullDate;
                        continue;
                    case "LicenseType":
                        // Only the value "free", in any letter case, gives Free; every other text
                        // gives Pro.
                        LicenseType = r.ReadString().ToLowerInvariant() == "free" ? LicenseType.Free : LicenseType.Pro;
                        continue;
                    case "Organisation":
                    case "Organization":
                        Organization = r.ReadElementContentAsString();
                        continue;
                    case "Permissions":
                        Permission = r.ReadEnum<LicensePermission>();
                        continue;
                    case "ProductId":
                        _productId = r.ReadElementContentAsString();
                        continue;
                    case "UserName":
                        // UserName leaves the switch to be read below, while every other case
                        // continues the loop directly.
                        break;
                    default:
                        continue;
                }
                UserName = r.ReadElementContentAsString();
            }
        }
    }

    /// <summary>
    /// Turns the instance into a free license with no user, organization, product id or file path.
    /// LicenseVersion, ValidationResult and LicenseLocationType are left as they were.
    /// </summary>
    void Reset(bool hasExpired)
    {
        HasExpired = hasExpired;
        _expiryDate = Environment.NullDate;
        LicenseType = LicenseType.Free;
        Organization = string.Empty;
        Permission = LicensePermission.Default;
        _productId = string.Empty;
        UserName = string.Empty;
        _licensePath = string.Empty;
    }

    /// <summary>
    /// Writes the license next to the executing assembly when that is on a removable drive, and
    /// otherwise to the vendor folder under ApplicationData on fixed or network drives. Returns
    /// whether a write succeeded. Failures are logged, not thrown, and other drive types return
    /// false without writing.
    /// </summary>
    internal bool Save()
    {
        var flag = false;
        var location = Assembly.GetExecutingAssembly().Location;
        var driveType = Path2.GetDriveType(location);
        // The file name of the loaded file is kept, or Common.dat5 is used when nothing was
        // loaded.
        var fileName = string.IsNullOrEmpty(_licensePath) ? _licenseFileName : Path.GetFileName(_licensePath);
        try
        {
            if (driveType == DriveType.Removable)
            {
                var filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileName);
                Save(filePath, LicenseLocationType.RemovableDriveApplicationFolder);
                flag = true;
            }
        }
        catch (Exception ex)
        {
            Telemetry.TrackException(ex);
        }
        // AppData is tried only when the removable-drive branch did not write, and only on fixed
        // or network drives.
        if (!flag && (driveType == DriveType.Fixed || driveType == DriveType.Network))
        {
            try
            {
                var path= Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                                           "ZenlaNia Software");
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                path = Path.Combine(path, fileName);
                Save(path, LicenseLocationType.AppData);
                flag = true;
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }
        return flag;
    }

    /// <summary>
    /// Encrypts the XML from WriteXml with Rijndael under the C5 key string and replaces any
    /// existing file at filePath.
    /// </summary>
    void Save(string filePath, LicenseLocationType locationType)
    {
        var xml = WriteXml();
        var symmetric = new Symmetric(Symmetric.Provider.Rijndael, true);
        symmetric.Key = new Data(_keyStringV5);
        var byteValue = symmetric.Encrypt(new Data(xml)).Bytes;
        // The old file is deleted first because FileMode.CreateNew throws when the file exists.
        if (File.Exists(filePath))
            File.Delete(filePath);
        using (var fileStream = new FileStream(filePath, FileMode.CreateNew))
        {
            fileStream.Write(byteValue, 0, byteValue.Length);
            fileStream.Flush();
        }
        // The path and location are updated only after the write finished without an exception.
        _licensePath = filePath;
        LicenseLocationType = locationType;
    }

    /// <summary>
    /// Tries every candidate type, permission and version against the key; the first match sets the
    /// license state in ValidateKey. Keys from the C2 scheme are accepted only as deprecated.
    /// Anything else leaves the license free, with InvalidKey as the result.
    /// </summary>
    void Validate(string key)
    {
        // The order matters only where two candidates could produce the same key; C5 is tried
        // first, then C4, then C3.
        var candidates = new (string LicenseType, LicensePermission Permission, CitaviLicenseVersion Version)[]
        {
            ("Pro", LicensePermission.Default, CitaviLicenseVersion.C5),
            ("Pro", LicensePermission.OnlineRequestCredentialExport, CitaviLicenseVersion.C5),

            ("Pro", LicensePermission.Default, CitaviLicenseVersion.C4),
            ("Team", LicensePermission.Default, CitaviLicenseVersion.C4),
            ("Reader", LicensePermission.Default, CitaviLicenseVersion.C4),
            ("UpgradeC3ProC4Pro", LicensePermission.Default, CitaviLicenseVersion.C4),
            ("UpgradeC3TeamC4Team", LicensePermission.Default, CitaviLicenseVersion.C4),
            ("UpgradeC3ReaderC4Reader", LicensePermission.Default, CitaviLicenseVersion.C4),
            ("UpgradeC3ProC4Team", LicensePermission.Default, CitaviLicenseVersion.C4),
            ("UpgradeC4ProC4Team", LicensePermission.Default, CitaviLicenseVersion.C4),
            ("Pro", LicensePermission.OnlineRequestCredentialExport, CitaviLicenseVersion.C4),
            ("Team", LicensePermission.OnlineRequestCredentialExport, CitaviLicenseVersion.C4),
            ("UpgradeC3ProC4Pro", LicensePermission.OnlineRequestCredentialExport, CitaviLicenseVersion.C4),
            ("UpgradeC3TeamC4Team", LicensePermission.OnlineRequestCredentialExport, CitaviLicenseVersion.C4),
            ("UpgradeC3ProC4Team", LicensePermission.OnlineRequestCredentialExport, CitaviLicenseVersion.C4),
            ("UpgradeC4ProC4Team", LicensePermission.OnlineRequestCredentialExport, CitaviLicenseVersion.C4),

            ("Pro", LicensePermission.Default, CitaviLicenseVersion.C3),
            ("Team", LicensePermission.Default, CitaviLicenseVersion.C3),
            ("Reader", LicensePermission.Default, CitaviLicenseVersion.C3),
            ("UpgradeC3ProTeam", LicensePermission.Default, CitaviLicenseVersion.C3),
            ("Pro", LicensePermission.OnlineRequestCredentialExport, CitaviLicenseVersion.C3),
            ("Team", LicensePermission.OnlineRequestCredentialExport, CitaviLicenseVersion.C3),
            ("UpgradeC3ProTeam", LicensePermission.OnlineRequestCredentialExport, CitaviLicenseVersion.C3),
        };

        foreach (var candidate in candidates)
        {
            if (ValidateKey(key, candidate.LicenseType, candidate.Permission, candidate.Version))
                return;
        }

        // Both C2 forms are checked, with and without the date, and a match is reported as
        // deprecated and kept free.
        if (string.CompareOrdinal(key, GetKeyV2(UserName, Organization, _expiryDate)) == 0 ||
            string.CompareOrdinal(key, GetKeyV2Pro(UserName, Organization)) == 0)
        {
            ValidationResult = LicenseValidationResult.Deprecated;
            LicenseType = LicenseType.Free;
            LicenseVersion = CitaviLicenseVersion.C2;
            return;
        }

        ValidationResult = LicenseValidationResult.InvalidKey;
        LicenseType = LicenseType.Free;
    }

    /// <summary>
    /// Compares the cleaned key with the one GetKeyPrivate derives for this candidate, using an
    /// exact ordinal comparison. On a match it records the outcome and returns true, which stops
    /// Validate's loop.
    /// </summary>
    bool ValidateKey(string key, string licenseType, LicensePermission permission, CitaviLicenseVersion citaviLicenseVersion)
    {
        var expectedKey = GetKeyPrivate(UserName, Organization, _expiryDate, licenseType, permission, citaviLicenseVersion);
        if (string.CompareOrdinal(key, expectedKey) != 0)
            return false;

        // A matched key from an older version is accepted only with an expiry date; undated older
        // keys become Deprecated and free.
        if (citaviLicenseVersion != CitaviLicenseVersion.C5 && _expiryDate == Environment.NullDate)
        {
            ValidationResult = LicenseValidationResult.Deprecated;
            LicenseType = LicenseType.Free;
        }
        else
        {
            // Every matched candidate type, including Team, Reader and the upgrade types, is
            // stored as LicenseType.Pro.
            LicenseType = LicenseType.Pro;
            Permission = permission;
            _productId = GetProductId(key, citaviLicenseVersion);
            ValidationResult = LicenseValidationResult.Success;
        }
        // The version is recorded for deprecated matches as well.
        LicenseVersion = citaviLicenseVersion;
        return true;
    }

    /// <summary>
    /// Serializes the license fields to the XML that Read parses. ExpiryDate is written only when a
    /// date is set, in the invariant format that Read expects.
    /// </summary>
    string WriteXml()
    {
        using (var memoryStream = new MemoryStream())
        {
            using (var xmlWriter = XmlWriterSafe.Create((Stream)memoryStream, new System.Xml.XmlWriterSettings()
                {
                    Indent = true
                }))
            {
                xmlWriter.WriteStartDocument(true);
                xmlWriter.WriteStartElement("CitaviLicense");
                xmlWriter.WriteAttributeString("version", Environment.InformationalVersion.ToString());
                if (_expiryDate != Environment.NullDate)
                    xmlWriter.WriteElementString("ExpiryDate",
                                                    ExpiryDate.ToString(DateTimeFormatInfo.InvariantInfo));
                xmlWriter.WriteElementString("LicenseType", LicenseType.ToString());
                xmlWriter.WriteElementString("Organization", Organization);
                xmlWriter.WriteElementString("Permissions", Permission.ToString());
                xmlWriter.WriteElementString("ProductId", ProductId);
                xmlWriter.WriteElementString("UserName", UserName);
                xmlWriter.WriteEndElement();
                xmlWriter.Flush();
                // Flush must run before the buffer is read; otherwise text still held by the
                // writer would be missing.
                return Encoding.UTF8.GetString(memoryStream.GetBuffer());
            }
        }
    }

    /// <summary>
    /// Gives the localized name of the license type. A free local license with a non-free
    /// database-server license shows "DBServer " followed by the server license type's name.
    /// </summary>
    public override string ToString()
    {
        return LicenseType == LicenseType.Free
                   ? DbServerLicenseType == DbServerLicenseType.Free
                         ? ResourceHelper.GetEnumName(LicenseType)
                         : "DBServer " + ResourceHelper.GetEnumName(DbServerLicenseType)
                   : ResourceHelper.GetEnumName(LicenseType);
    }

    /// <summary>
    /// The 32-bit string hash the licence keys were generated with (the classic .NET Framework
    /// String.GetHashCode of 32-bit processes), fixed here so keys do not depend on the runtime.
    /// </summary>
    static int GetHashCode32(string value)
    {
        unchecked
        {
            // Both lanes start from the same seed, 5381 in the high and the low 16 bits.
            var hash1 = (5381 << 16) + 5381;
            var hash2 = hash1;
            // Characters are read in pairs as 32-bit words, including the terminating '\0'.
            var length = value.Length;
            var index = 0;
            // Packs two characters into one 32-bit word, with the second character in the upper
            // half; positions past the end read as 0.
            int Word(int i) => (i < length ? value[i] : 0) | ((i + 1 < length ? value[i + 1] : 0) << 16);
            var remaining = length;
            // Each pass consumes four characters, two per lane. For example, "abc" (length 3) runs
            // one pass, with hash1 taking "ab" and hash2 taking "c" plus a zero.
            while (remaining > 2)
            {
                hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ Word(index);
                hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ Word(index + 2);
                index += 4;
                remaining -= 4;
            }
            // One or two characters left over go into hash1 only. For example, "ab" skips the loop
            // and is mixed here.
            if (remaining > 0)
                hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ Word(index);
            // The two lanes are combined with an unchecked multiply-add, so overflow wraps instead
            // of throwing.
            return hash1 + hash2 * 1566083941;
        }
    }
}
