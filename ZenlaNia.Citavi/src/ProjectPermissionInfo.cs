/*
 * Combines a database access level and a license level into one resolved permission for a desktop
 * project, plus the value that limited it. Setting DbPermission or LicensePermission to a new
 * value logs the change and reruns EvaluatePermissionResolved, which writes PermissionResolved
 * first and RestrictionReason second. RestrictionMessage turns that pair into a user-facing
 * string. For SQLite projects limited by the database, it checks the file's read-only attribute
 * and write ACL. DesktopProjectConfiguration.ErrorMessage shows this message when the resolved
 * permission is None.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Drawing;
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace ZenlaNia.Citavi
{
    public class ProjectPermissionInfo
    {
        #region Variables

        private ProjectDbPermission _dbPermission;
        private bool _ignoreLicense;
        private LicensePermission _licensePermission;
        private ProjectPermissionResolved _permissionResolved;
        /// <summary>
        /// Typed as Enum because the limiting value is either a ProjectDbPermission or a
        /// LicensePermission. Null means nothing restricts access.
        /// </summary>
        private Enum _restrictionReason;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Stores the owning configuration, whose ConnectionIdentifier is added to setter traces
        /// and whose project type RestrictionMessage reads.
        /// </summary>
        internal ProjectPermissionInfo(DesktopProjectConfiguration desktopConfiguration)
        {
            DesktopProjectConfiguration = desktopConfiguration;
        }

        #endregion Constructors

        #region Properties

        public ProjectDbPermission DbPermission
        {
            get { return _dbPermission; }
            internal set
            {
                // Assigning the current value does nothing: no trace and no re-evaluation.
                if (value == _dbPermission)
                    return;

                _dbPermission = value;
                Telemetry.TrackTrace($"{nameof(ProjectPermissionInfo)} > Setting FilePermission", SeverityLevel.Verbose,
                    ("FilePermission", _dbPermission),
                    ("Project", DesktopProjectConfiguration.ConnectionIdentifier));

                // Re-resolves at once with the current license permission.
                // EvaluatePermissionResolved holds the mapping.
                EvaluatePermissionResolved();
            }
        }

        /// <summary>
        /// Set by DesktopProjectConfiguration.InitializeAsync from its ignoreLicense argument.
        /// </summary>
        internal bool IgnoreLicense
        {
            get { return _ignoreLicense; }
            set { _ignoreLicense = value; }
        }

        internal bool IsLicensedAsUnlimitedReader { get; set; }

        public LicensePermission LicensePermission
        {
            get { return _licensePermission; }
            internal set
            {
                if (value == _licensePermission)
                    return;

                _licensePermission = value;
                // Only the trace differs by whether an owning configuration is set: the project
                // identifier is added when it is.
                if (DesktopProjectConfiguration != null)
                {
                    Telemetry.TrackTrace($"{nameof(ProjectPermissionInfo)} > Setting {nameof(LicensePermission)}", SeverityLevel.Verbose,
                        (nameof(LicensePermission), value),
                        ("Project", DesktopProjectConfiguration.ConnectionIdentifier));
                }
                else
                {
                    Telemetry.TrackTrace($"{nameof(ProjectPermissionInfo)} > Setting {nameof(LicensePermission)}", SeverityLevel.Verbose,
                        (nameof(LicensePermission), value));
                }

                EvaluatePermissionResolved();
            }
        }

        public ProjectPermissionResolved PermissionResolved
        {
            get { return _permissionResolved; }
            // Set only by EvaluatePermissionResolved. Every assignment is traced, even when the
            // value is unchanged.
            private set
            {
                _permissionResolved = value;

                if (DesktopProjectConfiguration != null)
                    Telemetry.TrackTrace($"{nameof(ProjectPermissionInfo)} > Setting {nameof(PermissionResolved)}", SeverityLevel.Verbose,
                        (nameof(PermissionResolved), value),
                        ("Project", DesktopProjectConfiguration.ConnectionIdentifier));
                else
                    Telemetry.TrackTrace($"{nameof(ProjectPermissionInfo)} > Setting {nameof(PermissionResolved)}", SeverityLevel.Verbose,
                        (nameof(PermissionResolved), value));
            }
        }
        public DesktopProjectConfiguration DesktopProjectConfiguration { get; private set; }

        public string RestrictionMessage
        {
            get
            {
                // The message depends on both the resolved level and the type of
                // RestrictionReason. ReadWrite and any other level give
                // ProjectInfo_NoErrorMessage.
                switch (PermissionResolved)
                {
                    case ProjectPermissionResolved.None:
                        // A database cause of None gives the file-permission message, while
                        // Unknown falls to the generic None error. A license cause of None gives
                        // the license message.
                        if (RestrictionReason is ProjectDbPermission)
                        {
                            if ((ProjectDbPermission)RestrictionReason == ProjectDbPermission.None)
                                return Resources.Strings.ProjectPermissions_FilePermission_None;

                            return Resources.Strings.ProjectPermissions_Error_None;
                        }

                        if (RestrictionReason is LicensePermission)
                        {
                            if ((LicensePermission)RestrictionReason == LicensePermission.None)
                                return Resources.Strings.ProjectPermissions_License_None;

                            return Resources.Strings.ProjectPermissions_Error_None;
                        }

                        return Resources.Strings.ProjectPermissions_Error_None;

                    case ProjectPermissionResolved.Read:

                        // Example: DbPermission Read with LicensePermission Write resolves to Read
                        // with reason ProjectDbPermission.Read. A SQLite project then reports the
                        // first cause found: the read-only attribute, then a missing NTFS write
                        // right, else a generic read-only text.
                        if (RestrictionReason is ProjectDbPermission dbPermission)
                        {
                            if (dbPermission == ProjectDbPermission.Read)
                            {
                                switch (DesktopProjectConfiguration.ProjectType)
                                {
                                    case ProjectType.DesktopSQLite:

                                        // For SQLite the identifier is the project file path, so
                                        // it can be inspected as a file.
                                        var sqliteFileExplorerInfo = new FileInfo(DesktopProjectConfiguration.ConnectionIdentifier);

                                        if ((sqliteFileExplorerInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                        {
                                            // Windows' explorer property "read only" is set
                                            return Resources.Strings.ProjectPermissions_FilePermission_FileReadOnly;
                                        }

                                        if (!Path2.CheckAccess(sqliteFileExplorerInfo, WindowsIdentity.GetCurrent(), FileSystemRights.Write))
                                        {
                                            // NTFS ACL dos not allow this user to write
                                            return Resources.Strings.ProjectPermissions_FilePermission_AclNoWrite;
                                        }

                                        return Resources.Strings.ProjectPermissions_FilePermission_ReadOnly;

                                    case ProjectType.DesktopCloud:
                                    // Server and cloud projects share one read-only message. Other
                                    // types fall through to the generic file read-only text.
                                    case ProjectType.DesktopSqlServer:

                                        return Resources.Strings.ProjectPermission_DesktopCloud_ReadOnly;
                                }

                                return Resources.Strings.ProjectPermissions_FilePermission_ReadOnly;
                            }
                        }
                        else if (RestrictionReason is LicensePermission licensePermission
                            && licensePermission == LicensePermission.Read)
                        {
                            // Example: DbPermission Write with LicensePermission Read resolves to
                            // Read with reason LicensePermission.Read and lands here.
                            return Resources.Strings.ProjectPermissions_License_ReadOnly;
                        }

                        // Reached for a Read level whose reason matches neither case above.
                        return Resources.Strings.ProjectPermissions_Error_ReadOnly;

                    default:
                        return Resources.Strings.ProjectInfo_NoErrorMessage;
                }
            }
        }

        public Enum RestrictionReason
        {
            get { return _restrictionReason; }
            private set
            {
                _restrictionReason = value;

                // The trace reads RestrictionMessage, which uses PermissionResolved, so that must
                // be set first for the logged message to match. For a SQLite database cause this
                // also queries the file system.
                if (DesktopProjectConfiguration != null)
                    Telemetry.TrackTrace($"{nameof(ProjectPermissionInfo)} > Setting {nameof(RestrictionReason)}", SeverityLevel.Verbose,
                        (nameof(RestrictionReason), RestrictionReason),
                        (nameof(RestrictionMessage), RestrictionMessage),
                        ("Project", DesktopProjectConfiguration.ConnectionIdentifier));
                else
                    Telemetry.TrackTrace($"{nameof(ProjectPermissionInfo)} > Setting {nameof(RestrictionReason)}", SeverityLevel.Verbose,
                        (nameof(RestrictionReason), RestrictionReason),
                        (nameof(RestrictionMessage), RestrictionMessage));
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Maps the pair to a result. Database None or Unknown wins over any license. Otherwise
        /// license None gives None, database Read caps the result at Read, and only Write plus
        /// Write gives ReadWrite with no reason. Values outside these cases leave both properties
        /// unchanged.
        /// </summary>
        internal void EvaluatePermissionResolved()
        {
            switch (_dbPermission)
            {
                case ProjectDbPermission.None:
                case ProjectDbPermission.Unknown:

                    // The database value itself becomes the reason, so RestrictionMessage can tell
                    // None from Unknown.
                    PermissionResolved = ProjectPermissionResolved.None;
                    RestrictionReason = _dbPermission;
                    break;

                case ProjectDbPermission.Read:

                    switch (_licensePermission)
                    {
                        case LicensePermission.None:

                            PermissionResolved = ProjectPermissionResolved.None;
                            RestrictionReason = LicensePermission.None;
                            break;

                        case LicensePermission.Read:
                        case LicensePermission.Write:

                            PermissionResolved = ProjectPermissionResolved.Read;
                            // With database Read, the database is named as the reason even when
                            // the license would allow writing.
                            RestrictionReason = ProjectDbPermission.Read;
                            break;
                    }

                    break;

                case ProjectDbPermission.Write:

                    switch (_licensePermission)
                    {
                        case LicensePermission.None:

                            PermissionResolved = ProjectPermissionResolved.None;
                            RestrictionReason = LicensePermission.None;
                            break;

                        case LicensePermission.Read:

                            PermissionResolved = ProjectPermissionResolved.Read;
                            RestrictionReason = LicensePermission.Read;
                            break;

                        case LicensePermission.Write:

                            PermissionResolved = ProjectPermissionResolved.ReadWrite;
                            // Nothing restricts access, so RestrictionMessage returns
                            // ProjectInfo_NoErrorMessage.
                            RestrictionReason = null;
                            break;
                    }

                    break;
            }
        }

        #endregion Methods
    }
}
