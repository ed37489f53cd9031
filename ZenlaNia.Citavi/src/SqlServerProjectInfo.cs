/*
 * Opens and vets a Citavi project stored as a schema in SQL Server. InitializeAsync parses the
 * connection string and records the schema, waits for license tasks, then reads the schema's
 * DBVersion row and checks it against CitaviEngine.DBVersion. It then works out the user's project
 * role and write permission on DesktopProjectConfiguration, applies license permissions, and
 * finally probes full-text search. A failing step stores a user-facing ErrorMessage and either
 * returns or throws; InitializeAsync catches the evaluation's exceptions, leaving Success false.
 * ConnectionString is derived lazily from SqlServerInfo and Schema once InitializeAsync has set
 * both.
 */
using Microsoft.Data.SqlClient;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Resources;
using System;
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
    public class SqlServerProjectInfo
    {
        #region Constructors

        /// <summary>
        /// Only code in this assembly creates instances, and the properties carry results only
        /// after InitializeAsync has run.
        /// </summary>
        internal SqlServerProjectInfo(DesktopProjectConfiguration configuration)
        {
            DesktopProjectConfiguration = configuration;
        }

        #endregion

        #region Properties

        public string ConnectionIdentifier { get; private set; }

        /// <summary>
        /// Cache for ConnectionString, filled on its first successful read.
        /// </summary>
        private string _connectionString;

        public string ConnectionString
        {
            get
            {
                // Built once and cached. Until InitializeAsync has set SqlServerInfo and Schema,
                // the getter returns null without caching, so a later read can still build the
                // string.
                if (string.IsNullOrEmpty(_connectionString))
                {
                    if (SqlServerInfo == null || string.IsNullOrEmpty(Schema))
                    {
                        return null;
                    }

                    var sqlConnectionStringBuilder = new CitaviSqlConnectionStringBuilder(SqlServerInfo.ConnectionString, Schema);
                    // The builder combines the server's connection string with the schema, and the
                    // result is rendered with PasswordHandling.Emit.
                    _connectionString = sqlConnectionStringBuilder.ToString(true, PasswordHandling.Emit);
                }

                return _connectionString;
            }
        }

        public DesktopProjectConfiguration DesktopProjectConfiguration { get; internal set; }
        /// <summary>
        /// Holds the message of the step that failed; callers read it when Success is false.
        /// </summary>
        internal string ErrorMessage { get; set; }
        public bool Exists { get; private set; }
        public bool IsFullTextSearchEnabled { get; private set; }
        public int ServiceRelease { get; private set; }
        public string Schema { get; private set; }
        public bool ShowSUserSNameWarning { get; set; }
        public SqlServerInfo SqlServerInfo { get; private set; }
        public bool Success { get; private set; }
        public Version Version { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Uses a single connection and command for every query, in a fixed order: version read,
        /// version match, role, write test, then license permission. Each failure sets ErrorMessage
        /// before throwing.
        /// </summary>
        private async Task EvaluateDbVersionAndPermissionAsync(CancellationToken cancellationToken)
        {
            try
            {
                using (var connection = await SqlServerInfo.CreateAndOpenConnectionAsync(cancellationToken))
                using (var command = connection.CreateCommand())
                {
                    try
                    {
                        // Reading the DBVersion row both proves the schema exists and yields its
                        // version; a NULL ServiceRelease becomes 0.
                        command.CommandText = "SELECT Version, ServiceRelease FROM " + Schema.QuoteName() + ".DBVersion";

                        using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
                        {
                            await dataReader.ReadAsync(cancellationToken);

                            Version = new Version(dataReader.GetString(0));
                            ServiceRelease = dataReader.IsDBNull(1) ? 0 : dataReader.GetByte(1);
                        }

                        Exists = true;
                    }
                    catch (SqlException exception)
                    {
                        exception.TrackException();

                        // Error 208 is reported as project not found and 229 as missing
                        // permission. Both throw ApplicationException, which is not a
                        // SqlException, so the outer catch leaves the message set here. Other SQL
                        // errors are tracked and fall through to the version check.
                        switch (exception.Number)
                        {
                            case 208:
                                ErrorMessage = Strings.SqlServerInfo_ProjectCouldNotBeFound.FormatString(Schema);
                                throw new ApplicationException();

                            case 229:
                                ErrorMessage = Strings.SqlServerInfo_NoPermissionToOpenProject.FormatString(Schema);
                                throw new ApplicationException();
                        }
                    }

                    // The schema must match CitaviEngine.DBVersion exactly. A database newer than
                    // the engine is rejected as higher, an older one as lower, and no upgrade is
                    // attempted here.
                    if (Version > CitaviEngine.DBVersion)
                    {
                        ErrorMessage = Strings.SqlServerInfo_DbVersionIsHigher;
                        throw new ApplicationException();
                    }

                    if (Version < CitaviEngine.DBVersion)
                    {
                        ErrorMessage = Strings.SqlServerInfo_DbVersionIsLower;
                        throw new ApplicationException();
                    }

                    try
                    {
                        // Roles are checked from strongest to weakest, and the first match wins. A
                        // user who belongs to no role keeps the ProjectRoleType already set on the
                        // configuration.
                        // The schema's procedures are IsManager, IsAuthor and IsReader
                        // (CreateSqlServerDesktopProject); the owner is checked on db_owner.
                        if (await IsInRoleAsync(command, ProjectRoleType.Owner))
                        {
                            DesktopProjectConfiguration.ProjectRoleType = ProjectRoleType.Owner;
                        }
                        else if (await IsInRoleAsync(command, ProjectRoleType.Manager))
                        {
                            DesktopProjectConfiguration.ProjectRoleType = ProjectRoleType.Manager;
                        }
                        else if (await IsInRoleAsync(command, ProjectRoleType.Author))
                        {
                            DesktopProjectConfiguration.ProjectRoleType = ProjectRoleType.Author;
                        }
                        else if (await IsInRoleAsync(command, ProjectRoleType.Reader))
                        {
                            DesktopProjectConfiguration.ProjectRoleType = ProjectRoleType.Reader;
                        }
                        else if (await IsInRoleAsync(command, ProjectRoleType.Reader))
                        {
                            DesktopProjectConfiguration.ProjectRoleType = ProjectRoleType.Reader;
                        }
                    }
                    catch (SqlException exception)
                    {
                        // A SqlException with this ErrorCode falls back to the Reader role instead
                        // of failing the open; any other SQL error is recorded and rethrown.
                        if (exception.ErrorCode == -2146232060)
                        {
                            DesktopProjectConfiguration.ProjectRoleType = ProjectRoleType.Reader;
                        }
                        else
                        {
                            ErrorMessage = exception.Message;
                            throw;
                        }
                    }

                    try
                    {
                        // The write test updates the DBVersion row in place. Success grants Write,
                        // while a SqlException with the same ErrorCode as above downgrades to Read
                        // instead of failing.
                        command.CommandText = "UPDATE " + Schema.QuoteName() + ".DBVersion SET WriteTest = @WriteTest";
                        command.AddParameterWithValue("@WriteTest", 1);
                        await command.ExecuteNonQueryAsync(cancellationToken);

                        DesktopProjectConfiguration.Permissions.DbPermission = ProjectDbPermission.Write;
                    }
                    catch (SqlException exception)
                    {
                        if (exception.ErrorCode == -2146232060)
                        {
                            DesktopProjectConfiguration.Permissions.DbPermission = ProjectDbPermission.Read;
                        }
                        else
                        {
                            ErrorMessage = exception.Message;
                            throw;
                        }
                    }

                    // License permissions are applied only after any pending server license
                    // collection has finished, and they reuse the already open connection.
                    if (CitaviEngine.LicenseManager.DbServerLicenseCollectionTask != null)
                    {
                        await CitaviEngine.LicenseManager.DbServerLicenseCollectionTask;
                    }

                    await CitaviEngine.LicenseManager.SetLicensePermissionAsync(DesktopProjectConfiguration, cancellationToken, connection);
                }
            }
            catch (SqlException exception)
            {
                // Any SqlException reaching here is covered, including a failure to open the
                // connection and the rethrown role or write-test errors. It replaces ErrorMessage
                // with the connection-failed text before rethrowing.
                exception.TrackException();
                ErrorMessage = Strings.SqlServerInfo_ConnectionFailed.FormatString(exception.Message);
                throw;
            }
        }

        /// <summary>
        /// Runs synchronously on its own connection. The flag starts false and becomes true only
        /// when the server reports full-text installed and the schema's Location table has a
        /// FullText column.
        /// </summary>
        private void EvaluateFullTextSearch()
        {
            IsFullTextSearchEnabled = false;

            using (var connection = SqlServerInfo.CreateAndOpenConnection())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "select serverproperty('IsFullTextInstalled')";

                if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                {
                    command.CommandText = @"select count(*) from information_schema.columns
                                                where table_schema = @Schema and table_name = 'Location' and column_name = 'FullText'";
                    // The schema is passed as a parameter here rather than concatenated, because
                    // it is compared as a value in information_schema.
                    command.AddParameterWithValue("@Schema", Schema);

                    if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                    {
                        IsFullTextSearchEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Success is cleared first, so a repeated call that fails early does not keep an earlier
        /// true.
        /// </summary>
        internal async Task InitializeAsync(string connectionStringWithSchema, CancellationToken cancellationToken)
        {
            Success = false;

            if (string.IsNullOrEmpty(connectionStringWithSchema))
            {
                ErrorMessage = Strings.SqlServerInfo_IllegalConnectionString;
                return;
            }

            // SqlServerInfo parses the same string on its own, and on failure its ErrorMessage is
            // passed through unchanged.
            SqlServerInfo = new SqlServerInfo(connectionStringWithSchema, true);

            if (!SqlServerInfo.Success)
            {
                ErrorMessage = SqlServerInfo.ErrorMessage;
                return;
            }

            CitaviSqlConnectionStringBuilder sqlConnectionStringBuilder;

            try
            {
                // The builder constructor may throw on malformed input. Any exception is tracked
                // and reported as an illegal connection string.
                sqlConnectionStringBuilder = new CitaviSqlConnectionStringBuilder(connectionStringWithSchema);
            }
            catch (Exception exception)
            {
                exception.TrackException();
                ErrorMessage = Strings.SqlServerInfo_IllegalConnectionString;
                return;
            }

            if (string.IsNullOrEmpty(sqlConnectionStringBuilder.Schema))
            {
                ErrorMessage = Strings.SqlServerInfo_SchemaMissing;
                return;
            }

            // From here on Schema is set, which lets ConnectionString build even if the later
            // evaluation fails.
            ConnectionIdentifier = sqlConnectionStringBuilder.Identifier;
            Schema = sqlConnectionStringBuilder.Schema;

            try
            {
                // All license tasks must finish first, since the evaluation ends by applying
                // license permissions to the configuration.
                await CitaviEngine.LicenseManager.WhenAllLicenseTasks;

                await EvaluateDbVersionAndPermissionAsync(cancellationToken);
            }
            catch
            {
                // Every evaluation failure has already set ErrorMessage, so the exception is
                // swallowed and Success stays false. EvaluateFullTextSearch runs outside this try,
                // so its exceptions reach the caller.
                return;
            }
            EvaluateFullTextSearch();

            Success = true;
        }

        /// <summary>
        /// Returns whether the current user holds the role. For Owner it queries the current
        /// database principal and reads the IsOwner column, which is 1 for sysadmin or db_owner
        /// members. For other roles it runs the schema's Is{role} procedure: for example, Author
        /// becomes exec on the quoted schema's IsAuthor. Completion without an exception counts as
        /// membership. Any exception, including one from the owner query, yields false.
        /// </summary>
        private async Task<bool> IsInRoleAsync(DbCommand command, ProjectRoleType role)
        {
            try
            {
                if (role == ProjectRoleType.Owner)
                {
                    command.CommandText = @"select 
                                                  case when dp.type_desc = 'SQL_USER' then dp.name else suser_sname(dp.sid) end as UserName,
                                                  dp.type_desc as UserType, 
                                                  case when is_srvrolemember('sysadmin') = 1 or  is_rolemember('db_owner') = 1 then 1 else 0 end as IsOwner                            
                                                  from sys.database_principals dp                                                           
                                                  where                                                                                     
                                                  dp.name = current_user;";
                    command.CommandType = CommandType.Text;

                    command.Parameters.Add(new SqlParameter("@ProjectName", Schema));
                    using (var reader = await command.ExecuteReaderAsync())
                    {
                        // No principal row for the current user means not owner.
                        if (reader.HasRows)
                        {
                            reader.Read();
                            return Convert.ToBoolean(reader.GetInt32(2));
                        }
                    }

                    return false;
                }

                command.CommandText = string.Format("exec {0}.Is{1}", Schema.QuoteName(), role);

                await command.ExecuteNonQueryAsync();
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
