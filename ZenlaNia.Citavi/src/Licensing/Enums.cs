/*
 * Licensing enums, mostly numbered implicitly from 0, plus one flags set combined by bitwise OR.
 */
using System.ComponentModel;

namespace ZenlaNia.Citavi.Licensing
{
    public enum AccountLicenseType : int
    {
        Unknown,
        Home,
        Academic,
        Business,
        Campus,
        Nonshared
    }

    public enum CitaviLicenseVersion
    {
        /// <summary>
        /// C2 starts at 2, so C3, C4 and C5 take 3, 4 and 5, and each value equals its digit.
        /// </summary>
        C2 = 2,
        C3,
        C4,
        C5
    }


    public enum DbServerLicenseType
    {
        /// <summary>
        /// Browsable(false) affects only code that reads that attribute; Free stays 0 and still
        /// parses by name.
        /// </summary>
        [Browsable(false)] Free = 0,
        Concurrent = 1,
        PerSeat = 2,
        ConcurrentRead = 3
    }

    /// <summary>
    /// Bit flags: Account 1, DbServer 2, Batch 4, All 7. Test membership with a bitwise AND, since
    /// All contains each single bit.
    /// </summary>
    [System.Flags]
    public enum LicenseCollectionType
    {
        Account = 1 << 0,
        DbServer = 1 << 1,
        Batch = 1 << 2,

        All = Account | DbServer | Batch
    }

    internal enum LicenseLocationType
    {
        Unknown,
        AppData,
        ApplicationFolder,
        RemovableDriveApplicationFolder
    }

    public enum LicensePermission
    {
        Default = 0,
        OnlineRequestCredentialExport
    }

    public enum LicenseType
    {
        Free = 0,
        Pro
    }

    public enum LicenseValidationResult
    {
        InvalidKey,
        Deprecated,
        Success
    }


    public enum OfflineDateOrigin
    {
        Account,
        DbServer
    }
}
