/*
 * Describes one entry in the list of known projects and can be created from several sources:
 * explicit values, a loaded Project, a bare connection string, legacy XML, a cloud entry or a
 * database-server proxy. Each constructor derives ConnectionString, ConnectionIdentifier and Name
 * in its own way for each ProjectType. Types outside the handled cases throw
 * ProjectTypeNotImplementedException. Identity in Equals and GetHashCode depends on the type:
 * cloud projects match by ConnectionIdentifier and all others by ConnectionString, both compared
 * case-insensitively. Sorting is by Name. Exists probes whether the target is reachable. Property
 * setters raise PropertyChanged only when a value actually changes.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Settings
{
    [DataContract]
    public class KnownProject : IComparable<KnownProject>, INotifyPropertyChanged
    {
        /// <summary>
        /// Wildcard patterns for directory searches, in which ? matches exactly one character, so
        /// *.ct?4 matches any name ending in "ct", one character and then 4.
        /// </summary>
        public static string[] LegacyFileExtensionSearchPattern = { "*.ct?3", "*.ct?4", "*.ct?5" };

        /// <summary>
        /// Regular-expression form of the same suffixes, where "." matches any one character and
        /// "$" anchors the match at the end; for example, "a.ctx4" matches ".ct.4$".
        /// </summary>
        public const string LegacyFileExtensionPattern = ".ct.3$|.ct.4$|.ct.5$";

        private string _attachmentsPath;
        private ColorSchemeIdentifier _colorSchemeIdentifier;
        private string _connectionIdentifier;
        private string _connectionString;
        private string _description;
        private string _name;
        private ProjectType _projectType;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Hands the event raise to Environment.SendEvent instead of invoking the handler inline;
        /// the property name comes from the calling setter through CallerMemberName.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            Environment.SendEvent(_ => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)));
        }

        /// <summary>
        /// Used by Clone, which fills every property through the object initializer.
        /// </summary>
        private KnownProject() { }

        /// <summary>
        /// Used by Json.NET to rebuild an instance. The name parameter is applied last, so it
        /// overrides any name the builders might imply.
        /// </summary>
        [JsonConstructor]
        public KnownProject(ProjectType projectType, ColorSchemeIdentifier colorSchemeIdentifier, string connectionString, string name)
        {
            ProjectType = projectType;
            ColorSchemeIdentifier = colorSchemeIdentifier;
            
            switch (ProjectType)
            {
                // The cloud builder rewrites the connection string into its own form and supplies
                // Key, which becomes the identity used by Equals and GetHashCode.
                case ProjectType.DesktopCloud:
                    CloudCSBuilder builder = new CloudCSBuilder(connectionString);
                    ConnectionString = builder.ConnectionString;
                    ConnectionIdentifier = builder.Key;
                    break;

                // For these file-like types, environment variables in the path are expanded, so
                // "%APPDATA%\x.ctv6" is stored with the variable replaced. The expanded text also
                // serves as the identifier.
                case ProjectType.DesktopSQLite:
                case ProjectType.WordAddIn:
                case ProjectType.Volatile:
                    ConnectionString = Environment.ExpandEnvironmentVariables(connectionString);
                    ConnectionIdentifier = ConnectionString;
                    break;

                // Stored with the password decrypted, so the in-memory ConnectionString differs
                // from the serialized form that DataContractConnectionString produces.
                case ProjectType.DesktopSqlServer:
                    CitaviSqlConnectionStringBuilder sqlServerConnectionStringBuilder = new CitaviSqlConnectionStringBuilder(connectionString);
                    ConnectionString = sqlServerConnectionStringBuilder.ToString(true, PasswordHandling.Decrypt);
                    ConnectionIdentifier = sqlServerConnectionStringBuilder.Identifier;
                    break;
                default:
                    throw new ProjectTypeNotImplementedException();
            }
            
            Name = name;

        }

        /// <summary>
        /// Takes every value from the live project's configuration. Name comes from the cloud
        /// builder, the SQLite file name without its extension, or the SQL Server schema.
        /// </summary>
        public KnownProject(Project project)
        {
            ProjectType = project.ProjectType;

            switch (ProjectType)
            {
                case ProjectType.DesktopCloud:
                    var builder = new CloudCSBuilder(project.DesktopProjectConfiguration.CloudProjectInfo.ConnectionString);

                    ConnectionString = builder.ConnectionString;
                    ConnectionIdentifier = builder.Key;
                    Name = builder.Name;

                    break;
                case ProjectType.DesktopSQLite:

                    ConnectionString = project.DesktopProjectConfiguration.SQLiteProjectInfo.FilePath;
                    ConnectionIdentifier = ConnectionString;
                    Name = Path.GetFileNameWithoutExtension(ConnectionString);

                    break;
                case ProjectType.DesktopSqlServer:

                    ConnectionString = project.DesktopProjectConfiguration.SqlServerProjectInfo.ConnectionString;

                    CitaviSqlConnectionStringBuilder sqlServerConnectionStringBuilder = new CitaviSqlConnectionStringBuilder(ConnectionString);

                    ConnectionIdentifier = sqlServerConnectionStringBuilder.Identifier;
                    Name = sqlServerConnectionStringBuilder.Schema;
                    break;
                default:
                    throw new ProjectTypeNotImplementedException();
            }

            // The colour scheme is read only after the switch, so an unsupported type throws
            // before the project settings are touched.
            ColorSchemeIdentifier = project.ProjectSettings.ColorScheme.Identifier;

        }

        /// <summary>
        /// Unlike the JSON constructor, this keeps the connection string exactly as given: it does
        /// not expand environment variables and does not re-encode cloud or SQL Server strings. The
        /// colour scheme defaults to Blue.
        /// </summary>
        public KnownProject(ProjectType projectType, string connectionString)
        {
            ProjectType = projectType;
            ColorSchemeIdentifier = ColorSchemeIdentifier.Blue;

            switch (projectType)
            {
                case ProjectType.DesktopCloud:

                    var builder = new CloudCSBuilder(connectionString);

                    ConnectionString = connectionString;
                    ConnectionIdentifier = builder.Key;
                    Name = builder.Name;

                    break;
                case ProjectType.DesktopSQLite:

                    ConnectionString = connectionString;
                    ConnectionIdentifier = connectionString;
                    Name = Path.GetFileNameWithoutExtension(connectionString);

                    break;
                case ProjectType.DesktopSqlServer:

                    ConnectionString = connectionString;

                    CitaviSqlConnectionStringBuilder sqlServerConnectionStringBuilder = new CitaviSqlConnectionStringBuilder(connectionString);

                    ConnectionIdentifier = sqlServerConnectionStringBuilder.Identifier;
                    Name = sqlServerConnectionStringBuilder.Schema;

                    break;
                default:
                    throw new ProjectTypeNotImplementedException();
            }
        }

        /// <summary>
        /// Reads legacy settings one element at a time, in document order. The version parameter is
        /// not consulted.
        /// </summary>
        public KnownProject(XmlReader r,
                            Version version)
        {
            while (XmlReaderUtility.ReadToElement(r))
            {
                string elementName = r.Name;

                switch (elementName)
                {
                    case "ProjectType":
                        ProjectType = XmlReaderUtility.ReadEnum<ProjectType>(r);
                        continue;

                    // Address and FilePath are legacy spellings for a local file. They force the
                    // SQLite type no matter what ProjectType element may appear later.
                    case "Address":
                    case "FilePath":
                        ProjectType = ProjectType.DesktopSQLite;
                        ConnectionString = Environment.ExpandEnvironmentVariables(r.ReadString());
                        Name = Path.GetFileNameWithoutExtension(ConnectionString);

                        continue;

                    case "ConnectionIdentifier":
                        ConnectionIdentifier = r.ReadElementContentAsString();

                        continue;
                    case "ConnectionString":
                        // Which branch runs depends on the ProjectType read earlier in the same
                        // element stream. A ConnectionString element that comes before ProjectType
                        // is interpreted with whatever type is set at that moment.
                        switch(ProjectType)
                        {
                            case ProjectType.DesktopSQLite:

                                ConnectionString = Environment.ExpandEnvironmentVariables(r.ReadElementContentAsString());
                                Name = Path.GetFileNameWithoutExtension(ConnectionString);

                                break;

                            case ProjectType.DesktopSqlServer:

                                string connectionString = r.ReadElementContentAsString();
                                try
                                {
                                    var sqlServerConnectionStringBuilder = new CitaviSqlConnectionStringBuilder(connectionString);
                                    ConnectionString = sqlServerConnectionStringBuilder.ToString(true, PasswordHandling.Decrypt);
                                    Name = sqlServerConnectionStringBuilder.Schema;
                                }
                                catch(Exception e)
                                {
                                    Telemetry.TrackException(e, severityLevel: SeverityLevel.Warning);
                                    ConnectionString = connectionString;
                                    Name = connectionString;
                                }

                                break;
                                
                            default:
                                throw new ProjectTypeNotImplementedException();
                        }

                        continue;

                    case "ColorSchemeIdentifier":
                        // Writes the field directly, so no change event is raised. An unknown or
                        // missing value (parsed case-insensitively) falls back to Blue.
                        _colorSchemeIdentifier = r.ReadString().TryParseEnum(out ColorSchemeIdentifier csi, true) ? csi : ColorSchemeIdentifier.Blue;
                        continue;
                }
            }
        }

        /// <summary>
        /// Builds a connection string from the entry's key and name alone; the key serves as the
        /// identifier.
        /// </summary>
        public KnownProject(CloudProjectEntry cloudProject)
        {
            var builder = new CloudCSBuilder
            {
                Key = cloudProject.Key,
                Name = cloudProject.Name
            };

            ConnectionString = builder.ToString();
            ConnectionIdentifier = builder.Key;
            Name = cloudProject.Name;
            ProjectType = ProjectType.DesktopCloud;

            Description = cloudProject.Description;
            ColorSchemeIdentifier = cloudProject.ColorSchemeIdentifier;
        }

        /// <summary>
        /// For database-server proxies, the schema name fills all three of ConnectionString,
        /// ConnectionIdentifier and Name, so equality with a project built from a full SQL Server
        /// connection string compares a schema name against that full string.
        /// </summary>
        public KnownProject(DbServerProjectProxy dbServerProject)
        {
            ColorSchemeIdentifier = dbServerProject.ColorSchemeIdentifier;
         
            ConnectionString = dbServerProject.Schema;
            ConnectionIdentifier = dbServerProject.Schema;
            Name = dbServerProject.Schema;
            Description = dbServerProject.Description;

            ProjectType = ProjectType.DesktopSqlServer;
        }

        public string AttachmentsPath
        {
            // Getters return an empty string for null. Because of this, Clone and callers never
            // see null, even though the backing field may hold it.
            get => _attachmentsPath ?? string.Empty;
            set
            {
                if (value != _attachmentsPath)
                {
                    _attachmentsPath = value;
                    OnPropertyChanged();
                }
            }
        }
        [DataMember]
        public ColorSchemeIdentifier ColorSchemeIdentifier
        {
            get => _colorSchemeIdentifier;
            set
            {
                if (value != _colorSchemeIdentifier)
                {
                    _colorSchemeIdentifier = value;
                    OnPropertyChanged();
                }
            }
        }

        public string ConnectionIdentifier
        {
            get => _connectionIdentifier ?? string.Empty;
            set
            {
                if (value != _connectionIdentifier)
                {
                    _connectionIdentifier = value;
                    OnPropertyChanged();
                }
            }
        }

        public string ConnectionString
        {
            get => _connectionString ?? string.Empty;
            set
            {
                if (value != _connectionString)
                {
                    _connectionString = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Serialized under the name "ConnectionString" in place of the public property, so the
        /// stored form can differ from the in-memory string.
        /// </summary>
        [DataMember(Name = "ConnectionString")]
        private string DataContractConnectionString
        {
            get
            {
                if(ProjectType == ProjectType.DesktopSqlServer)
                {
                    try
                    {
                        var csb = new CitaviSqlConnectionStringBuilder(ConnectionString);
                        // The password is dropped when the connection impersonates or when the
                        // admin setting disables stored passwords; otherwise it is written
                        // encrypted.
                        var passwordHandling = csb.Impersonate || AdminSettings.DisableDbServerKnownProjectsPassword ? PasswordHandling.Remove : PasswordHandling.Encrypt;
                        return csb.ToString(true, passwordHandling);
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex, severityLevel: SeverityLevel.Error);
                        // If the string cannot be parsed, an empty string is serialized and the
                        // exception is tracked as an error.
                        return string.Empty;
                    }
                }
                return _connectionString ?? string.Empty;
            }
        }

        public string Description
        {
            get => _description ?? string.Empty;
            set
            {
                if (value != _description)
                {
                    _description = value;
                    OnPropertyChanged();
                }
            }
        }

        [DataMember]
        public string Name
        {
            get => _name ?? string.Empty;
            set
            {
                if (value != _name)
                {
                    _name = value;
                    OnPropertyChanged();
                }
            }
        }

        [DataMember]
        public ProjectType ProjectType
        {
            get => _projectType;
            set
            {
                if (value != _projectType)
                {
                    _projectType = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Copies values through the public getters, so null fields become empty strings in the
        /// copy. The copy starts with no PropertyChanged subscribers.
        /// </summary>
        public KnownProject Clone()
        {
            return new KnownProject
            {
                AttachmentsPath = AttachmentsPath, 
                ColorSchemeIdentifier = ColorSchemeIdentifier, 
                ConnectionIdentifier = ConnectionIdentifier,
                ConnectionString = ConnectionString, 
                Description = Description, 
                Name = Name, 
                ProjectType = ProjectType
            };
        }

        /// <summary>
        /// Cloud projects match on ConnectionIdentifier and all others on ConnectionString, both
        /// ignoring case. GetHashCode mirrors this split so the two stay consistent for hashed
        /// collections.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is KnownProject other))
                return false;

            if (ProjectType != other.ProjectType)
                return false;

            if (ProjectType == ProjectType.DesktopCloud)
                return string.Equals(ConnectionIdentifier, other.ConnectionIdentifier, StringComparison.InvariantCultureIgnoreCase);

            return string.Equals(ConnectionString, other.ConnectionString, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// A null argument sorts before every instance. Names are compared with the current
        /// culture, so the order can vary by locale.
        /// </summary>
        public int CompareTo(KnownProject other)
        {
            if (other == null)
                return 1;

            return StringComparer.CurrentCulture.Compare(Name, other.Name);
        }

        /// <summary>
        /// The IOException handler covers only the SQLite file check. The default case's exception
        /// propagates to the caller.
        /// </summary>
        public bool Exists()
        {
            try
            {
                switch (ProjectType)
                {
                    case ProjectType.DesktopSQLite:
                        return File.Exists(ConnectionString);

                    case ProjectType.DesktopSqlServer:

                        try
                        {
                            // A two-second connect timeout keeps the probe short when the server
                            // is unreachable.
                            var sqlServerConnectionStringBuilder = new CitaviSqlConnectionStringBuilder(ConnectionString) { ConnectTimeout = 2 };

                            using (var connection = GarretraSqlConnection.CreateAndOpen(sqlServerConnectionStringBuilder.ToString(false, PasswordHandling.Decrypt)))
                            {
                                using (DbCommand command = connection.CreateCommand())
                                {
                                    // Any "]" in the schema is doubled so the name stays inside
                                    // the bracketed identifier; schema "a]b" becomes [a]]b].
                                    command.CommandText = "SELECT [Version] FROM [{0}].DBVersion (nolock)".FormatString((sqlServerConnectionStringBuilder.Schema ?? string.Empty).Replace("]", "]]"));
                                    // The timeout comes from app settings through int.Parse. A
                                    // missing or non-numeric value throws inside the try, so it is
                                    // reported as the project not existing.
                                    command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
                                    command.ExecuteNonQuery();
                                    return true;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Telemetry.TrackException(e, severityLevel: SeverityLevel.Warning);
                            return false;
                        }
                    // Cloud projects are reported as existing without any network check.
                    case ProjectType.DesktopCloud:
                        return true;

                    default:
                        throw new ProjectTypeNotImplementedException();
                }
            }
            catch (IOException ex)
            {
                Telemetry.TrackException(ex, severityLevel: SeverityLevel.Warning);
                return false;
            }
        }

        /// <summary>
        /// Multiplying the type's hash by 17 mixes it with the hash of the identifying string, so
        /// the same string under two project types usually yields different hashes.
        /// </summary>
        public override int GetHashCode()
        {
            if (ProjectType == ProjectType.DesktopCloud)
                return ProjectType.GetHashCode() * 17 + StringComparer.InvariantCultureIgnoreCase.GetHashCode(ConnectionIdentifier);

            return ProjectType.GetHashCode() * 17 + StringComparer.InvariantCultureIgnoreCase.GetHashCode(ConnectionString);
        }

        /// <summary>
        /// For SQL Server, the server's data source is formatted into a localized text, so the
        /// password-bearing connection string is not returned. Other types return the raw
        /// ConnectionString.
        /// </summary>
        public override string ToString()
        {
            if (ProjectType == ProjectType.DesktopSqlServer)
            {
                var sqlServerConnectionStringBuilder = new CitaviSqlConnectionStringBuilder(ConnectionString);
                return ControlTexts.DbServerProjectOnServer.FormatString(sqlServerConnectionStringBuilder.DataSource);
            }
            else
            {
                return ConnectionString;
            };
        }
    }
}
