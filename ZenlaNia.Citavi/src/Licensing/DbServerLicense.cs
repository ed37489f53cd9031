/*
 * Builds database-server licenses from signed XML, merges the ones stored in a SQL Server database
 * into one effective license, and records which users hold concurrent slots. GetLicenses or
 * GetLicensesAsync reads every row of Citavi6.[License] and passes each to GetLicense, which reads
 * the fields and then checks the XML signature against the public key of an embedded certificate.
 * The caller keeps only versions that fit the running build, and it throws on duplicate ids or on
 * more per-seat users than licensed seats. GetCompiledLicense sums the unexpired licenses.
 * EvaluateUser then sets EvaluatedDbServerLicenseType for the current database user; GetLabel and
 * UpdateProjectUserAsync read that value, so EvaluateUser has to run first.
 */
using Microsoft.Data.SqlClient;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Properties;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Resources;
using ZenlaNia.Security;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Xml;

namespace ZenlaNia.Citavi.Licensing
{
    /// <summary>
    /// Represents a license for the database server edition.
    /// </summary>
    public class DbServerLicense : CitaviLicense
    {
        #region Fields

        /// <summary>
        /// Set while UpdateProjectUserAsync runs, so a re-entrant call returns at once; the finally
        /// block of that method clears it. It is a plain bool and no lock guards it.
        /// </summary>
        private bool _updatingProjectUser;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DbServerLicense"/> class.
        /// </summary>
        internal DbServerLicense() { }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Always true, whatever the counts or expiry date, so LicenseCollection.AnyValidLicense
        /// treats any instance of this type as valid.
        /// </summary>
        public override bool IsValid => true;

        /// <summary>
        /// Gets the concurrent count.
        /// </summary>
        public int ConcurrentCount { get; internal set; }

        /// <summary>
        /// Gets the concurrent read only count.
        /// </summary>
        public int ConcurrentReaderCount { get; internal set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public string Description { get; internal set; }

        /// <summary>
        /// Set only by EvaluateUser and holds the enum's default value until then; GetLabel and
        /// UpdateProjectUserAsync branch on it.
        /// </summary>
        public DbServerLicenseType EvaluatedDbServerLicenseType { get; private set; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        public Guid Id { get; internal set; }

        /// <summary>
        /// Gets the per seat count.
        /// </summary>
        public int PerSeatCount { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is empty license.
        /// </summary>
        public bool IsEmptyLicense => ConcurrentCount == 0 && PerSeatCount == 0 && ConcurrentReaderCount == 0;

        /// <summary>
        /// Gets a value indicating whether this instance is offline.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is offline; otherwise, <c>false</c>.
        /// </value>
        public static bool IsOffline { get; internal set; }

        /// <summary>
        /// Type derived from the counts alone, with per-seat taking precedence. PerSeatCount 5 and
        /// ConcurrentCount 10 give PerSeat, ConcurrentCount 10 alone gives Concurrent, and all zero
        /// gives Free. A ConcurrentReaderCount above zero also yields PerSeat, and this property
        /// never returns ConcurrentRead.
        /// </summary>
        public DbServerLicenseType DbServerLicenseType
        {
            get
            {
                if (PerSeatCount > 0 || ConcurrentReaderCount > 0)
                {
                    return DbServerLicenseType.PerSeat;
                }
                else if (ConcurrentCount > 0)
                {
                    return DbServerLicenseType.Concurrent;
                }

                return DbServerLicenseType.Free;
            }
        }

        /// <summary>
        /// Gets how often the first update attempt of concurrent user info failed.
        /// </summary>
        public int FailedConcurrentUserInfoUpdateAttempts { get; private set; }

        public string RequestKey { get; set; }

        public override string SupportCodePrefix
        {
            get
            {
                // The prefix depends on the derived type and on whether an expiry date is set; a
                // Free license gets an empty string.
                switch (DbServerLicenseType)
                {
                    case DbServerLicenseType.Concurrent:
                        return ExpiryDate.HasValue ? "6SC" : "6KC";

                    case DbServerLicenseType.PerSeat:
                        return ExpiryDate.HasValue ? "6SPS" : "6KPS";
                }
                return string.Empty;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Decides which license type applies to the user of the given connection and stores it in
        /// EvaluatedDbServerLicenseType. It checks for a per-seat flag first, then for a free
        /// reader slot, and finally falls back to the counts.
        /// </summary>
        internal async Task EvaluateUser(string connectionString, CancellationToken cancellationToken)
        {
            var builder = new CitaviSqlConnectionStringBuilder(connectionString);
            // The connection string is rebuilt without user name and password before connecting,
            // as GetLicenses and GetLicensesAsync also do.
            connectionString = builder.ToString(writeUserName: false, writePassword: PasswordHandling.Exclude);

            // This exact per-seat count sets PerSeat without opening a connection or looking up
            // the user's row.
            if (PerSeatCount == 1000000)
            {
                EvaluatedDbServerLicenseType = DbServerLicenseType.PerSeat;
            }
            else
            {
                using (var connection = await GarretraSqlConnection.CreateAndOpenAsync(connectionString, cancellationToken))
                using (var command = connection.CreateCommand())
                {
                    // Runs only when per-seat seats exist. The user counts as per-seat if their
                    // database principal (current_user) has a CitaviUser row with PerSeat = 1.
                    if (PerSeatCount != 0)
                    {
                        command.CommandText =
@"SELECT count(cu.PrincipalId) FROM Citavi6.CitaviUser cu 
                            INNER JOIN sys.database_principals dp ON cu.PrincipalId = dp.principal_id 
                            WHERE dp.name = current_user and cu.PerSeat = 1;";

                        if (Convert.ToInt32(command.ExecuteScalar()) != 0)
                        {
                            EvaluatedDbServerLicenseType = DbServerLicenseType.PerSeat;
                        }
                    }

                    // Reader slots: a slot is free when the number of distinct users active in the
                    // last two minutes is below ConcurrentReaderCount. For example, 10 slots and 9
                    // active users give 10 > 9, so ConcurrentRead is set; 10 active users fail the
                    // test and may trigger the notice mail.
                    if (EvaluatedDbServerLicenseType != DbServerLicenseType.PerSeat && ConcurrentReaderCount > 0)
                    {
                        var currentUsers = ConcurrentReaderCount;
                        if (currentUsers > await GetConcurrentUsersCountAsync(command, cancellationToken))
                        {
                            EvaluatedDbServerLicenseType = DbServerLicenseType.ConcurrentRead;
                        }
                        else
                        {
                            // When no reader slot is free, a mail naming the license id goes to
                            // the configured addresses, but only if the settings allow sending.
                            var halfAnHourValidFlag = DbServerSettings.MaxConcurrentUsersReachedSettings;
                            if (halfAnHourValidFlag.AllowSendMail)
                            {
                                await CitaviAccount.SendMailMaxConcurrentUsersExceededAsync(Id.ToString(), halfAnHourValidFlag.MailAddresses);
                            }
                        }
                    }

                    // Final decision for any user who is not per-seat, made from the counts alone:
                    // ConcurrentCount above zero gives Concurrent, otherwise reader slots give
                    // ConcurrentRead, otherwise Free. This replaces whatever the reader-slot block
                    // above assigned.
                    if (EvaluatedDbServerLicenseType != DbServerLicenseType.PerSeat)
                    {
                        if (ConcurrentCount > 0)
                        {
                            EvaluatedDbServerLicenseType = DbServerLicenseType.Concurrent;
                            return;
                        }
                        else if (ConcurrentReaderCount > 0)
                        {
                            EvaluatedDbServerLicenseType = DbServerLicenseType.ConcurrentRead;
                            return;
                        }
                        EvaluatedDbServerLicenseType = DbServerLicenseType.Free;
                        return;
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the license from the specified XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        public static DbServerLicense GetLicense(string xml)
        {
            // Wraps the string as UTF-16 bytes so the stream overload does all parsing and
            // signature checking.
            using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(xml)))
            {
                return GetLicense(stream);
            }
        }

        /// <summary>
        /// Gets the license from the specified stream.
        /// </summary>
        /// <param name="xmlStream">The XML stream.</param>
        public static DbServerLicense GetLicense(Stream xmlStream)
        {
            // The certificate comes from an embedded resource; its public key verifies the
            // signature once parsing is done.
            X509Certificate2 cert = new X509Certificate2();
            cert.Import(Properties.Resources.CitaviLicense);

            // The cast needs the key to be an RSACryptoServiceProvider; any other key type throws
            // InvalidCastException here, before the XML is read.
            var pubKey = (RSACryptoServiceProvider)cert.PublicKey.Key;

            var xmlDoc = new XmlDocument();
            // Any load failure becomes a DbServerLicenseException with code InvalidXml that
            // carries the original message.
            try
            {
                xmlDoc.LoadXmlSafe(xmlStream);
            }
            catch (Exception e)
            {
                throw new DbServerLicenseException(string.Format(Strings.DBServerLicense_InvalidXml, e.Message), DbServerLicenseExceptionCode.InvalidXml);
            }

            var license = new DbServerLicense();
            // A missing required node makes SelectSingleNode return null, so the .Value access
            // throws. That error, and any parse error, lands in the catch below as InvalidXml. The
            // id, type, Count and Organization nodes are required; ExpiryDate, version and
            // ConcurrentReaderCount are optional.
            try
            {
                // Id
                license.Id = new Guid(xmlDoc.SelectSingleNode("//License/@id").Value);

                // LicenseType
                switch (xmlDoc.SelectSingleNode("//License/@type").Value)
                {
                    // A per-seat license may also carry reader slots, while a concurrent license
                    // sets only ConcurrentCount.
                    case "DBServer per seat":
                        license.PerSeatCount = int.Parse(xmlDoc.SelectSingleNode("//Count/@value").Value);
                        var readerCount = xmlDoc.SelectSingleNode("//ConcurrentReaderCount/@value");
                        if (readerCount != null)
                        {
                            license.ConcurrentReaderCount = int.Parse(readerCount.Value);
                        }
                        break;

                    case "DBServer concurrent":
                        license.ConcurrentCount = int.Parse(xmlDoc.SelectSingleNode("//Count/@value").Value);
                        break;

                    default:
                        // Any other type string is rejected; the catch below catches this throw
                        // and wraps it again with the same code.
                        throw new DbServerLicenseException(string.Format(Strings.DBServerLicense_InvalidXml, "Illegal LicenseType"), DbServerLicenseExceptionCode.InvalidXml);
                }

                // ExpiryDate
                var xExpiryDateAttribute = xmlDoc.SelectSingleNode("//ExpiryDate/@value");
                if (xExpiryDateAttribute != null)
                {
                    // Parsed with the invariant culture, so the result does not depend on the
                    // machine's locale.
                    var expirationDate = DateTime.Parse(xExpiryDateAttribute.Value, DateTimeFormatInfo.InvariantInfo);
                    // DateTime.MinValue or Environment.NullDate leaves ExpiryDate unset.
                    // GetCompiledLicense treats an unset date as never expiring, and
                    // SupportCodePrefix picks its no-expiry variants for it.
                    if (expirationDate != DateTime.MinValue && expirationDate != Environment.NullDate)
                    {
                        license.ExpiryDate = expirationDate;
                    }
                }

                // MajorVersion
                var xVersionAttribute = xmlDoc.SelectSingleNode("//License/@version");
                // MajorVersion is 0 when the version attribute is absent.
                license.MajorVersion = xVersionAttribute != null ? int.Parse(xVersionAttribute.Value) : 0;

                // Organization
                license.Organization = xmlDoc.SelectSingleNode("//Organization/@name").Value;
            }
            catch (Exception e)
            {
                throw new DbServerLicenseException(string.Format(Strings.DBServerLicense_InvalidXml, e.Message), DbServerLicenseExceptionCode.InvalidXml);
            }

            // The signature is checked only after every field has parsed. Malformed XML therefore
            // reports InvalidXml, while a well-formed document whose signature does not verify
            // reports ValidationFailed with its parsed id.
            if (!SecurityUtility.CheckSignature(xmlDoc, pubKey))
            {
                throw new DbServerLicenseException(string.Format(Strings.DBServerLicense_ValidationFailed, license.Id), DbServerLicenseExceptionCode.ValidationFailed);
            }
            return license;
        }

        /// <summary>
        /// Synchronous counterpart of GetLicensesAsync, with the same steps and exceptions.
        /// </summary>
        public static IEnumerable<DbServerLicense> GetLicenses(string connectionString)
        {
            var licenses = new List<DbServerLicense>();

            var builder = new CitaviSqlConnectionStringBuilder(connectionString);
            connectionString = builder.ToString(writeUserName: false, writePassword: PasswordHandling.Exclude);

            // Stays -1 when no kept license has per-seat seats, so the seat comparison below (0 <
            // -1) cannot throw.
            var perSeatCount = -1;

            using (var connection = GarretraSqlConnection.CreateAndOpen(connectionString))
            using (var command = connection.CreateCommand())
            {
                // Every stored row goes through GetLicense, so one unparsable or unverifiable row
                // throws and aborts the whole call.
                command.CommandText = "SELECT License FROM Citavi6.[License]";

                using (var dataReader = command.ExecuteReader())
                {
                    while (dataReader.Read())
                    {
                        var license = GetLicense(dataReader.GetString(0));
                        // A license is kept when its major version is 0, equals the running major
                        // version, or, on Preview and Beta builds only, is exactly one higher. For
                        // example, when 6 is running, a version-7 license is kept on a Beta build
                        // and skipped on a release build.
                        if (license.Version.Major == 0 || license.Version.Major == Environment.InformationalVersion.Major || (Environment.Build == BuildType.Preview || Environment.Build == BuildType.Beta) && license.Version.Major - 1 == Environment.InformationalVersion.Major)
                        {
                            licenses.Add(license);
                        }
                    }
                }

                if (licenses.Any())
                {
                    // Per-seat users are counted only if some kept license grants per-seat seats.
                    if (licenses.Any(item => item.PerSeatCount != 0))
                    {
                        command.CommandText = "select count(IntID) from Citavi6.[CitaviUser] where PerSeat = 1";
                        perSeatCount = Convert.ToInt32(command.ExecuteScalar());
                    }
                }

                // An empty list is returned here, before the duplicate and seat checks.
                if (!licenses.Any())
                {
                    return licenses;
                }

                // Any license id that appears more than once among the kept licenses throws
                // LicenseIdUsedMultipleTimes.
                if (licenses.GroupBy(item => item.Id).Select(g => g).Where(g => g.Count() > 1).FirstOrDefault() != null)
                {
                    throw new DbServerLicenseException(Strings.DBServerLicense_LicenseWithIdUsedMultipleTimes, DbServerLicenseExceptionCode.LicenseIdUsedMultipleTimes);
                }

                // When flagged per-seat users outnumber the summed seats, the PerSeat flag is
                // cleared on every CitaviUser row before PerSeatExceeded is thrown. For example, 5
                // + 3 = 8 seats with 9 flagged users clears all rows.
                if (licenses.Select(item => item.PerSeatCount).Sum() < perSeatCount)
                {
                    command.CommandText = "UPDATE Citavi6.[CitaviUser] SET PerSeat = 0";
                    command.ExecuteNonQuery();

                    throw new DbServerLicenseException(Strings.DBServerLicense_PerSeatExceeded, DbServerLicenseExceptionCode.PerSeatExceeded);
                }
            }

            return licenses;
        }

        /// <summary>
        /// Same steps as GetLicenses with async database calls. Opening the connection and
        /// ExecuteScalarAsync receive the token; ExecuteReaderAsync, ReadAsync and
        /// ExecuteNonQueryAsync are called without it.
        /// </summary>
        public static async Task<List<DbServerLicense>> GetLicensesAsync(string connectionString, CancellationToken cancellationToken)
        {
            var licenses = new List<DbServerLicense>();

            var builder = new CitaviSqlConnectionStringBuilder(connectionString);
            connectionString = builder.ToString(writeUserName: false, writePassword: PasswordHandling.Exclude);

            var perSeatCount = -1;

            using (var connection = await GarretraSqlConnection.CreateAndOpenAsync(connectionString, cancellationToken))
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT License FROM Citavi6.[License]";

                using (var dataReader = await command.ExecuteReaderAsync())
                {
                    while (await dataReader.ReadAsync())
                    {
                        var license = GetLicense(dataReader.GetString(0));
                        if (license.Version.Major == 0 || license.Version.Major == Environment.InformationalVersion.Major || (Environment.Build == BuildType.Preview || Environment.Build == BuildType.Beta) && license.Version.Major - 1 == Environment.InformationalVersion.Major)
                        {
                            licenses.Add(license);
                        }
                    }
                }

                if (licenses.Any())
                {
                    if (licenses.Any(item => item.PerSeatCount != 0))
                    {
                        command.CommandText = "select count(IntID) from Citavi6.[CitaviUser] where PerSeat = 1";
                        perSeatCount = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
                    }
                }

                if (!licenses.Any())
                {
                    return licenses;
                }

                if (licenses.GroupBy(item => item.Id).Select(g => g).Where(g => g.Count() > 1).FirstOrDefault() != null)
                {
                    throw new DbServerLicenseException(Strings.DBServerLicense_LicenseWithIdUsedMultipleTimes, DbServerLicenseExceptionCode.LicenseIdUsedMultipleTimes);
                }

                if (licenses.Select(item => item.PerSeatCount).Sum() < perSeatCount)
                {
                    command.CommandText = "UPDATE Citavi6.[CitaviUser] SET PerSeat = 0";
                    await command.ExecuteNonQueryAsync();

                    throw new DbServerLicenseException(Strings.DBServerLicense_PerSeatExceeded, DbServerLicenseExceptionCode.PerSeatExceeded);
                }
            }

            return licenses;
        }

        /// <summary>
        /// Merges licenses into one. It keeps those with no expiry date or one of today or later,
        /// sums their counts, takes the latest non-null expiry date (none if all are null), and
        /// copies Id and Organization from the first kept license. For example, a concurrent
        /// license of 10 expiring next year plus a per-seat license of 5 with no expiry gives
        /// ConcurrentCount 10, PerSeatCount 5 and derived type PerSeat.
        /// </summary>
        internal static DbServerLicense GetCompiledLicense(IEnumerable<DbServerLicense> licenses)
        {
            try
            {
                var validLicenses = licenses.Where(license => license.ExpiryDate == null || license.ExpiryDate.Value >= DateTime.Today);
                if (validLicenses.Any())
                {
                    return new DbServerLicense
                    {
                        ExpiryDate = validLicenses.Max(i => i.ExpiryDate),
                        Organization = validLicenses.First().Organization,
                        ConcurrentCount = validLicenses.Select(item => item.ConcurrentCount).Sum(),
                        ConcurrentReaderCount = validLicenses.Sum(i => i.ConcurrentReaderCount),
                        PerSeatCount = validLicenses.Select(item => item.PerSeatCount).Sum(),
                        Id = validLicenses.First().Id
                    };
                }
                else
                {
                    // With no current licenses the result is an empty instance: IsEmptyLicense is
                    // true and DbServerLicenseType is Free.
                    return new DbServerLicense();
                }
            }
            catch (Exception ex)
            {
                // Any failure is tracked and also yields an empty license instead of throwing.
                ex.Track();
                return new DbServerLicense();
            }
        }

        public static async Task<DbServerLicense> GetCompiledLicenseAsync(string connectionString, CancellationToken cancellationToken)
        {
            // Exceptions from GetLicensesAsync, such as duplicate ids or exceeded seats, are not
            // caught here and reach the caller.
            var licenses = await GetLicensesAsync(connectionString, cancellationToken);
            return GetCompiledLicense(licenses);
        }

        internal static async Task<int> GetConcurrentUsersCountAsync(CancellationToken cancellationToken)
        {
            // Opens its own connection using the license manager's database-server connection
            // string.
            using (var connection = await GarretraSqlConnection.CreateAndOpenAsync(CitaviEngine.LicenseManager.DbServerConnectionString, cancellationToken))
            using (var command = connection.CreateCommand())
            {
                return await GetConcurrentUsersCountAsync(command, cancellationToken);
            }
        }

        /// <summary>
        /// Counts distinct users with a concurrent ProjectUser row accessed less than two minutes
        /// ago by server time. It replaces the command's text, so a command passed in must not be
        /// in use for anything else at that moment.
        /// </summary>
        internal static async Task<int> GetConcurrentUsersCountAsync(DbCommand command, CancellationToken cancellationToken)
        {
            command.CommandText = "select count(distinct UserId) from Citavi6.[ProjectUser] where concurrent = 1 and datediff (minute, LastAccess, sysdatetime()) < 2;";
            return Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));
        }

        /// <summary>
        /// Gets the label.
        /// </summary>
        public override string GetLabel()
        {
            // Per Seat appears only when both the derived and the evaluated type are PerSeat;
            // otherwise the evaluated type picks the label. An evaluated PerSeat whose counts
            // derive another type throws InvalidOperationException, as does any unlisted value.
            if (DbServerLicenseType == DbServerLicenseType.PerSeat && EvaluatedDbServerLicenseType == DbServerLicenseType.PerSeat)
            {
                return "Citavi for DBServer - Per Seat";
            }
            else
            {
                switch (EvaluatedDbServerLicenseType)
                {
                    case DbServerLicenseType.Concurrent:
                        return "Citavi for DBServer - Concurrent";

                    case DbServerLicenseType.ConcurrentRead:
                        return "Citavi for DBServer - Concurrent Reader";

                    case DbServerLicenseType.Free:
                        return "Citavi for DBServer - Free";

                    case DbServerLicenseType.PerSeat:
                    default:
                        throw new InvalidOperationException("How are we getting here?");
                }
            }
        }

        /// <summary>
        /// toStrings this instance.
        /// </summary>
        public override string ToString()
        {
            // All three counts at zero show the free-edition text instead of organization and
            // counts.
            if (IsEmptyLicense)
            {
                return Strings.CitaviFree;
            }
            return Strings.DbServerLicense.FormatSmart(Organization, PerSeatCount, ConcurrentCount, ConcurrentReaderCount);
        }

        /// <summary>
        /// Adds or removes this machine's user on a project in ProjectUser, the table that
        /// GetConcurrentUsersCountAsync counts. Errors never propagate: each one is tracked and
        /// counted in FailedConcurrentUserInfoUpdateAttempts, and a success resets that count to 0.
        /// </summary>
        internal async Task UpdateProjectUserAsync(Project project, CancellationToken cancellationToken, bool disposing = false)
        {
            // In a special case, the project event handler fires over and over sometimes, but only the first time is actually caused by the project.Disposing event.
            // Consequently, we block all further attempts to remove this user from the project unless we really do show the project user update.
            if (_updatingProjectUser)
            {
                return;
            }

            try
            {
                // Set inside the try block so the finally block clears it on every path, including
                // the early returns below.
                _updatingProjectUser = true;

                string projectName;
                switch (project.ProjectType)
                {
                    case ProjectType.DesktopSQLite:
                    case ProjectType.DesktopCloud:
                        // Local and cloud desktop projects are recorded only when licensed as
                        // concurrent or concurrent read.
                        if (project.DesktopProjectConfiguration.LicensingType != ProjectLicensingType.DbServerConcurrent && project.DesktopProjectConfiguration.LicensingType != ProjectLicensingType.DbServerConcurrentRead)
                        {
                            return;
                        }

                        projectName = project.DesktopProjectConfiguration.ConnectionIdentifier;
                        // Names over 150 characters keep the first 50 and the last 100 with " ...
                        // " between them, 155 characters in all. For example, a 200-character name
                        // becomes characters 0–49, the marker, then characters 100–199.
                        if (projectName.Length > 150)
                        {
                            var beginning = projectName.Substring(0, 50);
                            var end = projectName.Substring(projectName.Length - 100);

                            projectName = beginning + " ... " + end;
                        }
                        projectName = project.ProjectType == ProjectType.DesktopSQLite ? "Local project: " + projectName : "Cloud project: " + projectName;

                        break;

                    case ProjectType.DesktopSqlServer:
                        projectName = project.Name;
                        break;

                    // Web projects and any unlisted type write nothing.
                    case ProjectType.WebApp:
                    default:
                        return;
                }

                using (var connection = await GarretraSqlConnection.CreateAndOpenAsync(project.Engine.SqlServerInfo.ConnectionString, cancellationToken))
                using (var command = connection.CreateCommand())
                {
                    if (disposing)
                    {
                        // The user key is the server login plus " | " plus the machine name, so
                        // one login on two machines gives two rows.
                        command.CommandText = "delete from [Citavi6].[ProjectUser] where UserId = system_user + ' | ' + @MachineName and ProjectName = @ProjectName;";
                    }
                    else
                    {
                        // The upsert SQL comes from a resource and takes @Concurrent in addition
                        // to the two parameters shared with the delete.
                        command.CommandText = Properties.Resources.UpsertProjectUser;

                        var concurrentParameter = command.CreateParameter();
                        concurrentParameter.ParameterName = "@Concurrent";
                        switch (project.ProjectType)
                        {
                            case ProjectType.DesktopSQLite:
                            case ProjectType.DesktopCloud:
                                // Desktop projects mark the row concurrent only for an evaluated
                                // Concurrent type. SQL Server projects mark it for Free,
                                // Concurrent and ConcurrentRead, which leaves only PerSeat as
                                // non-concurrent.
                                concurrentParameter.Value = EvaluatedDbServerLicenseType == DbServerLicenseType.Concurrent;
                                break;

                            case ProjectType.DesktopSqlServer:
                                concurrentParameter.Value = EvaluatedDbServerLicenseType == DbServerLicenseType.Free || EvaluatedDbServerLicenseType == DbServerLicenseType.Concurrent || EvaluatedDbServerLicenseType == DbServerLicenseType.ConcurrentRead;
                                break;

                            default:
                                throw new ProjectTypeNotImplementedException();
                        }
                        command.Parameters.Add(concurrentParameter);
                    }

                    // Both statements use project name and machine name, so these parameters are
                    // added after the branch.
                    var projectNameParameter = command.CreateParameter();
                    projectNameParameter.ParameterName = "@ProjectName";
                    projectNameParameter.Value = projectName;
                    command.Parameters.Add(projectNameParameter);

                    var machineNameParameter = command.CreateParameter();
                    machineNameParameter.ParameterName = "@MachineName";
                    machineNameParameter.Value = System.Environment.MachineName;
                    command.Parameters.Add(machineNameParameter);

                    await command.ExecuteNonQueryAsync(cancellationToken);
                    FailedConcurrentUserInfoUpdateAttempts = 0;
                }
            }
            catch (Exception ex)
            {
                // Counts consecutive failures; the exception is tracked and swallowed.
                FailedConcurrentUserInfoUpdateAttempts++;
                ex.Track();
            }
            finally
            {
                _updatingProjectUser = false;
            }
        }

        #endregion Methods
    }
}
