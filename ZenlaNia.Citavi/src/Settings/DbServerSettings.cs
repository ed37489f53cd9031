/*
 * Reads and writes named settings kept as rows of the SQL Server table Citavi6.[Settings], with a
 * process-wide cache of fetched strings. Typed getters call Get or GetAsync, which fetch the raw
 * text through GetValue or GetValueAsync and then either deserialize it as JSON or convert it with
 * T's type converter. Writers call Save or SaveAsync, which drop the cache entry and then UPDATE
 * the row if HasSetting finds one, or INSERT it otherwise. DbServerConnectionString must be set
 * first, or reads and writes throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using System.ComponentModel;
using System.Transactions;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.Settings
{
    public static class DbServerSettings
    {
        #region Properties

        /// <summary>
        /// Maps each name to its raw stored string and is locked on itself. Only names that
        /// returned a row are cached, so a missing setting queries the database on each read.
        /// Entries stay until Save, SaveAsync or ClearCache removes them, so writes from other
        /// processes go unseen until then.
        /// </summary>
        private static readonly Dictionary<string, string> _cache = new Dictionary<string, string>();

        public static string DbServerConnectionString { get; set; }

        /// <summary>
        /// Stored as JSON; when there is no row or the value is empty, a fresh default instance is
        /// returned and nothing is written.
        /// </summary>
        public static DefaultAttachmentPathSettings DefaultAttachmentPathSettings => Get(DbServerSettingNames.DefaultAttachmentPathSettingsName, true, new DefaultAttachmentPathSettings());

        public static ConcurrentUsersExceededSettings MaxConcurrentUsersReachedSettings => Get(DbServerSettingNames.MaxConcurrentUsersReachedSettingName, true, new ConcurrentUsersExceededSettings());

        /// <summary>
        /// Stored as plain text and converted by the Guid type converter; a missing row or
        /// unconvertible text yields Guid.Empty.
        /// </summary>
        public static Guid RequestKey => Get<Guid>(DbServerSettingNames.RequestKeySettingName, false);

        /// <summary>
        /// Stored as plain text, not JSON; the setter needs a non-null value because Save calls
        /// ToString() on it when isJson is false.
        /// </summary>
        public static string OrganizationSettingKey { get => Get<string>(DbServerSettingNames.OrganizationSettingKeySettingName, false); set => Save(DbServerSettingNames.OrganizationSettingKeySettingName, value, false); }
        public static DateTime OrganizationSettingUpdatedOn
        {
            get
            {
                // Written with DateTime.ToString() and parsed by the DateTime converter, both in
                // the current culture. This catch also covers GetValue failures that Get lets
                // through, such as a missing connection string or a SQL error, and answers
                // DateTime.MinValue, the same result as a missing row.
                try
                {
                    return Get<DateTime>(DbServerSettingNames.OrganizationSettingUpdatedOnSettingName, false, default(DateTime));
                }
                catch (Exception ex)
                {
                    ex.TrackException(flow: ExceptionFlow.Show, severity: SeverityLevel.Warning);
                    return DateTime.MinValue;
                }
            }
            set => Save(DbServerSettingNames.OrganizationSettingUpdatedOnSettingName, value, false);
        }
        public static string OrganizationSettingXml { get => Get<string>(DbServerSettingNames.OrganizationSettingXmlSettingName, false); set => Save(DbServerSettingNames.OrganizationSettingXmlSettingName, value, false); }

        #endregion

        #region Methods

        /// <summary>
        /// Internal, so only this assembly can force every following read back to the database.
        /// </summary>
        internal static void ClearCache() { lock (_cache) _cache.Clear(); }

        /// <summary>
        /// Returns the cached or stored text for name, or null when no row matches; a cache miss
        /// opens one connection for the SELECT. A NULL Value arrives as DBNull, whose ToString() is
        /// an empty string, so it is cached as "" and Get maps it to the default.
        /// </summary>
        public static string GetValue(string name)
        {
            if (string.IsNullOrWhiteSpace(DbServerConnectionString)) throw new InvalidOperationException("No db server connection string");
            if (string.IsNullOrEmpty(name)) throw new InvalidOperationException("Missing setting name");

            lock (_cache) { if (_cache.TryGetValue(name, out var cached)) return cached; }

            using (var sqlConnection = GarretraSqlConnection.CreateAndOpen(DbServerConnectionString))
            using (var command = sqlConnection.CreateCommand())
            {
                // Sized to the name's length so the NVarChar parameter carries the whole name.
                command.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar, name.Length).Value = name;
                command.CommandText = @"SELECT [Value] FROM Citavi6.[Settings] WHERE Name = @Name";

                var result = command.ExecuteScalar();

                if (result != null)
                {
                    // Another caller may have cached the same name in between; the newer value
                    // replaces it under the lock.
                    lock (_cache) _cache[name] = result.ToString();
                    return result.ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// Async twin of GetValue with the same cache and DBNull behaviour; only GetAsync calls it.
        /// </summary>
        private static async Task<string> GetValueAsync(string name, CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(DbServerConnectionString)) throw new InvalidOperationException("No db server connection string");
            if (string.IsNullOrEmpty(name)) throw new InvalidOperationException("Missing setting name");

            lock (_cache) { if (_cache.TryGetValue(name, out var cached)) return cached; }

            using (var sqlConnection = await GarretraSqlConnection.CreateAndOpenAsync(DbServerConnectionString, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                command.Parameters.Add("@Name", System.Data.SqlDbType.NVarChar, name.Length).Value = name;
                command.CommandText = @"SELECT [Value] FROM Citavi6.Settings WHERE Name = @Name";

                var result = await command.ExecuteScalarAsync(cancellationToken);

                if (result != null)
                {
                    lock (_cache) _cache[name] = result.ToString();
                    return result.ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// Stores JSON by default, or value.ToString() when isJson is false. The cache entry is
        /// removed first, even before the argument checks, so it is dropped even if the call then
        /// throws, and the next Get rereads the database.
        /// </summary>
        public static void Save<T>(string name, T value, bool isJson = true)
        {
            lock (_cache) { if (_cache.ContainsKey(name)) _cache.Remove(name); }

            if (string.IsNullOrWhiteSpace(DbServerConnectionString)) throw new InvalidOperationException("No db server connection string!");
            if (string.IsNullOrEmpty(name)) throw new InvalidOperationException("Missing setting name");

            using (var sqlConnection = GarretraSqlConnection.CreateAndOpen(DbServerConnectionString))
            using (var command = sqlConnection.CreateCommand())
            {
                var valueAsString = string.Empty;

                if (isJson) valueAsString = JsonConvert.SerializeObject(value);
                else valueAsString = value.ToString();

                // HasSetting runs on this same open connection, so a repeated save updates the
                // existing row instead of adding another.
                if (HasSetting(name, sqlConnection)) command.CommandText = @"UPDATE Citavi6.[Settings] SET VALUE = @Value WHERE Name = @Name";
                else command.CommandText = @"INSERT INTO Citavi6.[Settings] (Name, Value) VALUES (@Name, @Value)";

                command.Parameters.AddWithValue("@Value", valueAsString);
                command.Parameters.AddWithValue("@Name", name);

                command.ExecuteNonQuery();
            }
        }

        public static async Task SaveAsync<T>(string name, T value, CancellationToken cancellationToken, bool isJson = true)
        {
            lock (_cache) { if (_cache.ContainsKey(name)) _cache.Remove(name); }

            if (string.IsNullOrWhiteSpace(DbServerConnectionString)) throw new InvalidOperationException("No db server connection string!");
            if (string.IsNullOrEmpty(name)) throw new InvalidOperationException("Missing setting name");

            using (var sqlConnection = await GarretraSqlConnection.CreateAndOpenAsync(DbServerConnectionString, cancellationToken))
            using (var command = sqlConnection.CreateCommand())
            {
                var valueAsString = string.Empty;

                if (isJson) valueAsString = JsonConvert.SerializeObject(value);
                else valueAsString = value.ToString();

                if (await HasSettingAsync(name, sqlConnection, cancellationToken)) command.CommandText = @"UPDATE Citavi6.[Settings] SET VALUE = @Value WHERE Name = @Name";
                else command.CommandText = @"INSERT INTO Citavi6.[Settings] (Name, Value) VALUES (@Name, @Value)";

                command.Parameters.AddWithValue("@Value", valueAsString);
                command.Parameters.AddWithValue("@Name", name);

                await command.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// Null or empty text returns defaultValue. JSON text is deserialized, and malformed JSON
        /// throws; plain text goes through T's TypeDescriptor converter, and any conversion failure
        /// returns defaultValue. Errors from GetValue itself are not caught. Example: a RequestKey
        /// row holding text that is not a GUID yields Guid.Empty.
        /// </summary>
        public static T Get<T>(string name, bool isJson = true, T defaultValue = default(T))
        {
            var value = GetValue(name);

            if (string.IsNullOrEmpty(value)) return defaultValue;
            if (isJson) return JsonConvert.DeserializeObject<T>(value);

            try
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(value);
            }
            catch
            {
                return defaultValue;
            }
        }

        public static async Task<T> GetAsync<T>(string name, CancellationToken cancellationToken, bool isJson = true, T defaultValue = default)
        {
            var value = await GetValueAsync(name, cancellationToken);

            if (string.IsNullOrEmpty(value)) return defaultValue;
            if (isJson) return JsonConvert.DeserializeObject<T>(value);

            try
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(value);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// COUNT(*) returns an int, so the cast holds; any count above zero means a row exists.
        /// </summary>
        private static bool HasSetting(string name, GarretraSqlConnection connection)
        {
            using (var hasSettingCommand = connection.CreateCommand())
            {
                hasSettingCommand.CommandText = "SELECT COUNT(*) FROM Citavi6.[Settings] WHERE [Name] = @Name";
                hasSettingCommand.Parameters.AddWithValue("@Name", name);
                var result = hasSettingCommand.ExecuteScalar();
                return (int)result > 0;
            }
        }

        private static async Task<bool> HasSettingAsync(string name, GarretraSqlConnection connection, CancellationToken cancellationToken)
        {
            using (var hasSettingCommand = connection.CreateCommand())
            {
                hasSettingCommand.CommandText = "SELECT COUNT(*) FROM Citavi6.[Settings] WHERE [Name] = @Name";
                hasSettingCommand.Parameters.AddWithValue("@Name", name);
                var result = await hasSettingCommand.ExecuteScalarAsync(cancellationToken);
                return (int)result > 0;
            }
        }

        /// <summary>
        /// Returns true when the current user is in db_owner or in 'Citavi Settings Admin'.
        /// IS_MEMBER returns 1, 0, or NULL for an unknown role; NULL arrives as DBNull, which 'as
        /// int?' turns into null and so 0. An empty connection string returns false without a
        /// query, and any error is tracked and also yields false.
        /// </summary>
        public static async Task<bool> IsOrganizationSettingsAdminAsync(CancellationToken cancellationToken)
        {
            if (string.IsNullOrEmpty(DbServerConnectionString)) return false;

            try
            {
                using (var connection = await GarretraSqlConnection.CreateAndOpenAsync(DbServerConnectionString, cancellationToken))
                using (var command = connection.CreateCommand())
                {
                    // Check if the current user is a db_owner or a Citavi Settings Admin

                    command.CommandText = "SELECT IS_MEMBER('db_owner'), IS_MEMBER('Citavi Settings Admin')";

                    using (var reader = await command.ExecuteReaderAsync(cancellationToken))
                        while (await reader.ReadAsync(cancellationToken))
                            return (reader.GetValue(0) as int?).GetValueOrDefault(0) == 1 || (reader.GetValue(1) as int?).GetValueOrDefault(0) == 1;
                }
            }
            catch (Exception ex)
            {
                ex.TrackException(flow: ExceptionFlow.Show, severity: SeverityLevel.Error);
            }

            return false;
        }

        #endregion
    }
}
