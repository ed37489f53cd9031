/*
 * Stores settings as key/value text rows in one table of a SQLite database file, whose path and
 * table name are fixed when the object is built. The instance Read and Write methods use the
 * inherited Connection when one is set; otherwise they open their own and dispose and clear it in
 * finally. Before any query they run a one-time CREATE TABLE, guarded by the _initialized flag.
 * Keys of desktop-user-specific properties get a user id and an underscore in front, giving one
 * row per user. Writes split values into a delete group and an insert-or-replace group inside a
 * transaction scope, and static helpers do the same work on a caller-supplied connection string or
 * command.
 */
#region Using Directives

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Persistence;

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;

#endregion

// ReSharper disable once CheckNamespace
namespace ZenlaNia.Citavi.Settings
{
	public class SQLiteSettingsStore : CitaviDbSettingsStore
	{
		#region Fields

	    /// <summary>
	    /// Built once from the path in the constructor and reused each time a method has to open
	    /// its own connection.
	    /// </summary>
	    private string _connectionString;
		/// <summary>
		/// Set to true before the table is created, so CREATE TABLE is tried at most once per
		/// instance, whichever of the sync or async variant runs first.
		/// </summary>
		private bool _initialized;
        private Uri _uri;
        /// <summary>
        /// Placed into the text of every SQL statement rather than bound as a parameter, because
        /// SQLite parameters stand only for values, not for table names.
        /// </summary>
        private string _tableName;

		#endregion

		#region Constructors

		public SQLiteSettingsStore(string path, string tableName)
		{
            // The path must be a form the Uri constructor accepts, such as an absolute file path;
            // a relative path throws UriFormatException. LocalPath later turns it back into a
            // file-system path.
            _uri = new Uri(path);
            _tableName = tableName;
            _connectionString = SQLiteCSBuilder.Build(path);
		}

		#endregion

		#region Properties

        public override IdentityType IdentityType
        {
            get { return IdentityType.Windows; }
        }

	    public override bool IsAvailable
	    {
	        get
	        {
	            // Available only means the database file exists at this moment. A missing file is
	            // logged as a verbose trace with its path and reported as false; it is not created
	            // here.
	            var exists = File.Exists(_uri.LocalPath);
	            if (!exists)
	            {
	                Telemetry.TrackTrace("SQLiteSettingsStore is not available", SeverityLevel.Verbose,
	                    ("Path", _uri.LocalPath));
	            }
	            return exists;
	        }
	    }

	    internal override SettingsStoreType StoreType
		{
			get { return SettingsStoreType.SQLite; }
		}

	    public override Uri Uri
	    {
	        get { return _uri; }
	    }

	    #endregion

	    #region Methods

        private void EnsureInitialized()
		{
			if (_initialized)
				return;
			_initialized = true;

			// Directory.CreateDirectory also creates any missing intermediate folders above the
			// target folder.
			var dir = Path.GetDirectoryName(_uri.LocalPath);

			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);

			using (var command = Connection.CreateCommand())
			{
				// The UNIQUE constraint on Key is what lets INSERT OR REPLACE in the write methods
				// overwrite an existing row instead of adding a second one. IF NOT EXISTS makes
				// the statement harmless when the table is already there.
				command.CommandText = $"CREATE TABLE IF NOT EXISTS {_tableName} (Key TEXT UNIQUE, Value TEXT)";
				command.ExecuteNonQuery();
			}
		}

        /// <summary>
        /// Matches EnsureInitialized step for step, but awaits the CREATE TABLE. Both variants
        /// share the _initialized flag.
        /// </summary>
        private async Task EnsureInitializedAsync(CancellationToken cancellationToken)
		{
			if (_initialized)
				return;
			_initialized = true;

			var dir = Path.GetDirectoryName(_uri.LocalPath);

			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);

			using (var command = Connection.CreateCommand())
			{
				command.CommandText = $"CREATE TABLE IF NOT EXISTS {_tableName} (Key TEXT UNIQUE, Value TEXT)";
				await command.ExecuteNonQueryAsync(cancellationToken);
			}
		}

		/// <summary>
		/// Runs one lookup per property and returns a dictionary keyed by the plain property key,
		/// without the user prefix. The value is null when no row matches.
		/// </summary>
		internal override Dictionary<string, string> Read(IEnumerable<CitaviSettingsProperty> collection, CancellationToken cancellationToken)
		{
			var disposeConnection = false;
			try
			{
				// A Connection that is already set is reused and left open. Otherwise one is
				// opened here, and disposeConnection marks it to be closed in finally.
				if (Connection == null)
				{
                    Connection = GarretraSQLiteConnection.CreateAndOpen(_connectionString);
					disposeConnection = true;
				}

			    EnsureInitialized();

                var dic = new Dictionary<string, string>();

                // A single command is reused for every property; only the @Key value changes
                // between executions.
                using (DbCommand command = Connection.CreateCommand())
                {
                    command.CommandText = $@"SELECT Value FROM {_tableName} WHERE Key = @Key";
                    var keyParameter = command.AddParameterWithValue("@Key");

                    foreach (var property in collection)
                    {
                        // If GetUserId gives U and the key is Theme, the row looked up is U_Theme,
                        // but the result is still stored under Theme.
                        keyParameter.Value = property.DesktopUserSpecific
                            ? GetUserId() + "_" + property.Key
                            : property.Key;

                        var v = command.ExecuteScalar();

                        // ExecuteScalar gives null when no row matches and DBNull when the stored
                        // Value is NULL; both become null. If the same key appears twice in the
                        // collection, the later result overwrites the earlier one.
                        dic[property.Key] = v == null || v == DBNull.Value ? null : v.ToString();
                    }
                }

                return dic;
			}
			finally
			{
			    // Only a connection opened by this call is disposed and set back to null, so a
			    // connection the caller shared stays usable.
			    if (disposeConnection)
			    {
			        Connection.Dispose();
			        Connection = null;
			    }
			}
		}

		/// <summary>
		/// Async form of Read. The connection is opened, the table created and the lookups run with
		/// awaits, and the same cancellation token is passed to each step.
		/// </summary>
		internal override async Task<Dictionary<string, string>> ReadAsync(IEnumerable<CitaviSettingsProperty> collection, CancellationToken cancellationToken)
        {
            var disposeConnection = false;
            try
            {
                if (Connection == null)
                {
                    Connection =
                        await GarretraSQLiteConnection.CreateAndOpenAsync(_connectionString, cancellationToken);
                    disposeConnection = true;
                }

                await EnsureInitializedAsync(cancellationToken);

                var dic = new Dictionary<string, string>();

                using (var command = Connection.CreateCommand())
                {
                    command.CommandText = $@"SELECT Value FROM {_tableName} WHERE Key = @Key";
                    var keyParameter = command.AddParameterWithValue("@Key");

                    foreach (var property in collection)
                    {
                        keyParameter.Value = property.DesktopUserSpecific
                            ? GetUserId() + "_" + property.Key
                            : property.Key;

                        var v = await command.ExecuteScalarAsync(cancellationToken);

                        dic[property.Key] = v == null || v == DBNull.Value ? null : v.ToString();
                    }
                }

                return dic;
            }
            finally
            {
                if (disposeConnection)
                {
                    Connection.Dispose();
                    Connection = null;
                }
			}
		}

		/// <summary>
		/// Returns how many values were passed in, not how many rows changed. It returns 0 when the
		/// IsExistingFile check on the Uri fails after initialization.
		/// </summary>
		internal override int Write(IEnumerable<CitaviSettingsPropertyValue> collection, CancellationToken cancellationToken)
		{
			var disposeConnection = false;
			try
			{
				if (Connection == null)
				{
					Connection = GarretraSQLiteConnection.CreateAndOpen(_connectionString);
					disposeConnection = true;
				}

			    EnsureInitialized();

                // This early return still passes through finally, so a connection opened here is
                // closed.
                if (!_uri.IsExistingFile())
                    return 0;

                // Materialized once so the collection is enumerated a single time and the count
                // returned at the end matches what was processed.
                var values = collection.ToList();

				// If the block is left by an exception before Complete is reached, disposing the
				// scope rolls the ambient transaction back.
				using (var transaction =
                    GarretraTransaction.CreateTransactionScope(System.Data.DatabaseType.SQLite, TransactionScopeOption.Required, IsolationLevel.Unspecified))
				{
				    var userId = GetUserId();

                    // Builds (row key, serialized value) pairs and groups them by whether the
                    // value is null. Example: A="x" and B=null with non-user keys give group
                    // false:{A,"x"} and group true:{B,null}; groups come in the order their key
                    // first appears.
                    var query = values
                        .Select(value => new { value, property = value.Property })
                        .Select(a => new { a, serializedValue = a.value.SerializedValue })
                        .Select(a => new { a, key = a.a.property.DesktopUserSpecific ? userId + '_' + a.a.property.Key : a.a.property.Key })
                        .Select(a => new { a, toBeDeleted = a.a.serializedValue == null })
                        .GroupBy(a => a.toBeDeleted, a => new { Key = a.a.key, SerializedValue = a.a.a.serializedValue })
                        .Select(g => g)
                        .ToList();

					using (var command = Connection.CreateCommand())
					{
                        foreach (var group in query)
                        {
                            // Cleared because each group sets its own command text and parameter
                            // list on the shared command.
                            command.Parameters.Clear();

                            if (group.Key)
                            {
                                // A null serialized value means the setting is removed, so its row
                                // is deleted instead of being stored.
                                command.CommandText = $"DELETE FROM {_tableName} WHERE Key = @Key";
                                var keyParameter = command.AddParameterWithValue("@Key");

                                foreach (var item in group)
                                {
                                    keyParameter.Value = item.Key;
                                    command.ExecuteNonQuery();
                                }
                            }
                            else
                            {
                                // The positional VALUES list relies on the column order Key, Value
                                // from the CREATE TABLE statement.
                                command.CommandText = $"INSERT OR REPLACE INTO {_tableName} VALUES (@Key, @SerializedValue)";
                                var keyParameter = command.AddParameterWithValue("@Key");
                                var serializedValueParameter = command.AddParameterWithValue("@SerializedValue");

                                foreach (var item in group)
                                {
                                    keyParameter.Value = item.Key;
                                    serializedValueParameter.Value = item.SerializedValue;
                                    command.ExecuteNonQuery();
                                }
                            }
                        }
					}

                    transaction.Complete();
				}
                return values.Count;
			}
			finally
			{
			    if (disposeConnection)
			    {
			        Connection.Dispose();
			        Connection = null;
			    }
			}
		}

		/// <summary>
		/// Async form of Write with two differences: a statement runs only while the connection
		/// reports Open, and an SQLiteException whose message says the database is read-only is
		/// caught instead of rethrown.
		/// </summary>
		internal override async Task<int> WriteAsync(IEnumerable<CitaviSettingsPropertyValue> collection, CancellationToken cancellationToken)
        {
            var disposeConnection = false;
            List<CitaviSettingsPropertyValue> values = null;
            try
            {
                if (Connection == null)
                {
                    Connection =
                        await GarretraSQLiteConnection.CreateAndOpenAsync(_connectionString, cancellationToken);
                    disposeConnection = true;
                }

                await EnsureInitializedAsync(cancellationToken);

                // When this check fails, values is still null but the method returns 0 directly
                // from here, after finally has run.
                if (!_uri.IsExistingFile())
                    return 0;

                values = collection.ToList();

                using (var transaction =
                    GarretraTransaction.CreateTransactionScope(System.Data.DatabaseType.SQLite, TransactionScopeOption.Required, IsolationLevel.Unspecified))
                {
                    var userId = GetUserId();
                    
                    var query = values
                        .Select(value => new { value, property = value.Property })
                        .Select(a => new { a, serializedValue = a.value.SerializedValue })
                        .Select(a => new { a, key = a.a.property.DesktopUserSpecific ? userId + '_' + a.a.property.Key : a.a.property.Key })
                        .Select(a => new { a, toBeDeleted = a.a.serializedValue == null })
                        .GroupBy(a => a.toBeDeleted, a => new { Key = a.a.key, SerializedValue = a.a.a.serializedValue })
                        .Select(g => g)
                        .ToList();

                    using (var command = Connection.CreateCommand())
                    {
                        foreach (var group in query)
                        {
                            command.Parameters.Clear();
                            DbParameter keyParameter;
                            

                            if (group.Key)
                            {
                                command.CommandText = $"DELETE FROM {_tableName} WHERE Key = @Key";
                                keyParameter = command.AddParameterWithValue("@Key");

                                foreach (var item in group)
                                {
                                    keyParameter.Value = item.Key;
                                    // If the connection is not Open, the delete for this key is
                                    // skipped instead of raising an error, and the loop moves on.
                                    if (Connection.State == System.Data.ConnectionState.Open)
                                        await command.ExecuteNonQueryAsync(cancellationToken);
                                }
                            }
                            else
                            {
                                command.CommandText = $"INSERT OR REPLACE INTO {_tableName} VALUES (@Key, @SerializedValue)";
                                keyParameter = command.AddParameterWithValue("@Key");
                                var serializedValueParameter = command.AddParameterWithValue("@SerializedValue");

                                foreach (var item in group)
                                {
                                    keyParameter.Value = item.Key;
                                    serializedValueParameter.Value = item.SerializedValue;
                                    // Same Open-state guard as in the delete loop, applied to each
                                    // insert or replace.
                                    if (Connection.State == System.Data.ConnectionState.Open)
                                        await command.ExecuteNonQueryAsync(cancellationToken);
                                }
                            }
                        }
                    }

                    transaction.Complete();
                }
            }
            catch (SQLiteException e) when (e.Message.Contains("attempt to write a readonly database"))
            {
                //Fails silently...
            }
            finally
            {
                if (disposeConnection)
                {
                    Connection.Dispose();
                    Connection = null;
                }
            }
            // values is still null only if the read-only exception came before the list was built,
            // for example from table creation, so the result is 0. Otherwise the input count is
            // returned even when the write was swallowed.
            return values == null ? 0 : values.Count;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Opens and disposes its own connection from the given string and leaves the instance
        /// Connection alone. Keys are used exactly as given, with no user prefix, and no table is
        /// created here, so the table must already exist.
        /// </summary>
        public static async Task<Dictionary<string, string>> ReadAsync(string _connectionString, string tableName, IEnumerable<string> properties, CancellationToken cancellationToken = default)
        {
            var dic = new Dictionary<string, string>();

            using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(_connectionString, cancellationToken))
            using (var command = connection.CreateCommand())
            {
                command.CommandText = $@"SELECT Value FROM {tableName} WHERE Key = @Key";
                var keyParameter = command.AddParameterWithValue("@Key");

                foreach (var property in properties)
                {
                    keyParameter.Value = property;

                    var v = await command.ExecuteScalarAsync(cancellationToken);

                    dic[property] = v == null || v == DBNull.Value ? null : v.ToString();
                }
            }

            return dic;
        }



        /// <summary>
        /// Writes through a command the caller owns, so the connection and any transaction belong
        /// to the caller. A row is deleted only when its property is custom and its value is null;
        /// a null value for a non-custom property goes to the insert-or-replace group. The user
        /// prefix comes from GetWindowsUserId.
        /// </summary>
        public static async Task WriteAsync(
            DbCommand command,
            string tableName,
            IEnumerable<CitaviSettingsPropertyValue> collection,
            CancellationToken cancellationToken)
        {
            command.Parameters.Clear();

            var userId = GetWindowsUserId();

            // The leading ToList takes a snapshot of the collection. The rest of the query is lazy
            // and is evaluated once, by the foreach below.
            var query = collection
                .ToList()
                .Select(value => new { value, property = value.Property })
                .Select(a => new { a, serializedValue = a.value.SerializedValue })
                .Select(a => new { a, key = a.a.property.DesktopUserSpecific ? userId + '_' + a.a.property.Key : a.a.property.Key })
                .Select(a => new { a, toBeDeleted = a.a.a.property.IsCustom && a.a.serializedValue == null })
                .GroupBy(a => a.toBeDeleted, a => new { Key = a.a.key, SerializedValue = a.a.a.serializedValue })
                .Select(g => g);

            foreach (var group in query)
            {
                command.Parameters.Clear();

                if (group.Key)
                {
                    command.CommandText = $"DELETE FROM {tableName} WHERE Key = @Key";
                    var keyParameter = command.AddParameterWithValue("@Key");

                    foreach (var item in group)
                    {
                        keyParameter.Value = item.Key;
                        await command.ExecuteNonQueryAsync(cancellationToken);
                    }
                }
                else
                {
                    command.CommandText = $"INSERT OR REPLACE INTO {tableName} VALUES (@Key, @SerializedValue)";
                    var keyParameter = command.AddParameterWithValue("@Key");
                    var serializedValueParameter = command.AddParameterWithValue("@SerializedValue");

                    foreach (var item in group)
                    {
                        keyParameter.Value = item.Key;
                        serializedValueParameter.Value = item.SerializedValue;
                        await command.ExecuteNonQueryAsync(cancellationToken);
                    }
                }
            }

            // Clearing again leaves the caller's command without this method's parameters, ready
            // for its next use.
            command.Parameters.Clear();
        }

        /// <summary>
        /// Stores every pair exactly as given with INSERT OR REPLACE. There is no user prefix and
        /// no deletion, and the parameters are rebuilt for each item.
        /// </summary>
        public static async Task WriteAsync(
            DbCommand command,
            string tableName,
            IEnumerable<KeyValuePair<string, string>> collection,
            CancellationToken cancellationToken)
        {
            command.Parameters.Clear();

            foreach (var item in collection)
            {
                // Clearing on each pass stops duplicate @Key and @SerializedValue parameters from
                // piling up as the same command is reused.
                command.Parameters.Clear();

                command.CommandText = $"INSERT OR REPLACE INTO {tableName} VALUES (@Key, @SerializedValue)";
                var keyParameter = command.AddParameterWithValue("@Key");
                var serializedValueParameter = command.AddParameterWithValue("@SerializedValue");
                keyParameter.Value = item.Key;
                serializedValueParameter.Value = item.Value;
                await command.ExecuteNonQueryAsync(cancellationToken);
            }

            command.Parameters.Clear();
        }

        #endregion
    }
}
