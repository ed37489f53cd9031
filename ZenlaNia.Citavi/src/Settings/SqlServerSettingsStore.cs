/*
 * Stores settings as key/value rows in one table of a SQL Server schema. Each Read or Write uses
 * the base class's Connection when one is set, or opens its own connection and disposes it at the
 * end. The first call on an instance creates the table if it is missing. Keys of
 * desktop-user-specific properties are prefixed with the user id, which is fetched only when such
 * a property occurs. Writes run in one transaction that deletes rows for null values and upserts
 * the rest, and the sync and async paths follow the same steps.
 */
#region Using Directives

using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Persistence;

#endregion

// ReSharper disable once CheckNamespace
namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// Settings store of a DbServer project: each setting is one [Key]/[Value] row in a table of the
	/// project's schema on SQL Server, with keys optionally scoped to the current Windows user (same
	/// key format as <see cref="SQLiteSettingsStore"/>).
	/// </summary>
	public class SqlServerSettingsStore : CitaviDbSettingsStore
	{
		#region Constants

		/// <summary>
		/// The table the project settings live in (DropSqlServerDesktopProject drops the same table).
		/// </summary>
		public const string DefaultTableName = "ProjectSettings";

		#endregion

		#region Fields

		/// <summary>
		/// The connection string used for every connection this store opens itself; the
		/// credential-free identity of the store is _uri.
		/// </summary>
		private readonly string _connectionString;
		private readonly string _schema;
		private readonly string _tableName;
		private readonly Uri _uri;
		/// <summary>
		/// Shared by EnsureInitialized and EnsureInitializedAsync, so the table check runs on the
		/// first call of either kind and is skipped afterwards.
		/// </summary>
		private bool _initialized;

		#endregion

		#region Constructors

		public SqlServerSettingsStore(string connectionString)
			: this(connectionString, DefaultTableName)
		{
		}

		/// <summary>
		/// connectionString is the project's connection string with its Schema keyword; the table is
		/// created in that schema (dbo when there is none) on first use.
		/// </summary>
		public SqlServerSettingsStore(string connectionString, string tableName)
		{
			// Empty strings are rejected as well as null, both with ArgumentNullException.
			if (string.IsNullOrEmpty(connectionString)) throw new ArgumentNullException(nameof(connectionString));
			if (string.IsNullOrEmpty(tableName)) throw new ArgumentNullException(nameof(tableName));

			var builder = new CitaviSqlConnectionStringBuilder(connectionString);
			// A connection string without a Schema keyword puts the table in dbo.
			_schema = string.IsNullOrEmpty(builder.Schema) ? "dbo" : builder.Schema;
			_tableName = tableName;
			_connectionString = builder.ToString(PasswordHandling.ForceShow);

			// Identifies the store without credentials: mssql://server/database/schema/table
			var host = (builder.DataSource ?? string.Empty).Replace('\\', '/').Replace(',', ':').Trim();
			// The data source's backslash and comma become slash and colon before escaping, so
			// server\instance,1433 turns into server/instance:1433 and is then escaped as one
			// segment.
			_uri = new Uri($"mssql://{Uri.EscapeDataString(host)}/{Uri.EscapeDataString(builder.InitialCatalog ?? string.Empty)}/{Uri.EscapeDataString(_schema)}/{Uri.EscapeDataString(_tableName)}");
		}

		#endregion

		#region Properties

		public override IdentityType IdentityType
		{
			get { return IdentityType.Windows; }
		}

		/// <summary>
		/// Available when the server accepts a connection.
		/// </summary>
		public override bool IsAvailable
		{
			get
			{
				// An already open connection counts as enough proof; otherwise a trial connection
				// is opened and disposed at once.
				if (Connection != null && Connection.State == System.Data.ConnectionState.Open) return true;
				try
				{
					using (GarretraSqlConnection.CreateAndOpen(_connectionString))
					{
						return true;
					}
				}
				catch (Exception exception)
				{
					// Any exception, not only a network error, makes the store count as
					// unavailable; the message is traced at Verbose level along with the table
					// name.
					Telemetry.TrackTrace("SqlServerSettingsStore is not available", SeverityLevel.Verbose,
						("Table", QualifiedTableName), ("Error", exception.Message));
					return false;
				}
			}
		}

		internal override SettingsStoreType StoreType
		{
			get { return SettingsStoreType.SqlServer; }
		}

		public override Uri Uri
		{
			get { return _uri; }
		}

		/// <summary>
		/// [schema].[table], brackets escaped; identifiers cannot be bound as parameters.
		/// </summary>
		private string QualifiedTableName
		{
			// Example: schema a]b and table T give [a]]b].[T].
			get { return $"[{_schema.Replace("]", "]]")}].[{_tableName.Replace("]", "]]")}]"; }
		}

		#endregion

		#region Methods

		private string CreateTableCommandText
		{
			get
			{
				// The object name is passed as a parameter to OBJECT_ID; only the CREATE TABLE needs
				// the quoted identifier.
				return $@"IF (OBJECT_ID(@TableName, 'U') IS NULL)
CREATE TABLE {QualifiedTableName} ([Key] nvarchar(450) NOT NULL PRIMARY KEY, [Value] nvarchar(max) NULL)";
			}
		}

		private void EnsureInitialized()
		{
			if (_initialized) return;
			_initialized = true;

			using (var command = Connection.CreateCommand())
			{
				command.CommandText = CreateTableCommandText;
				// OBJECT_ID resolves the same bracketed name that the CREATE TABLE uses, so both
				// refer to one table.
				command.AddParameterWithValue("@TableName", QualifiedTableName);
				command.ExecuteNonQuery();
			}
		}

		private async Task EnsureInitializedAsync(CancellationToken cancellationToken)
		{
			if (_initialized) return;
			_initialized = true;

			using (var command = Connection.CreateCommand())
			{
				command.CommandText = CreateTableCommandText;
				command.AddParameterWithValue("@TableName", QualifiedTableName);
				await command.ExecuteNonQueryAsync(cancellationToken);
			}
		}

		private string GetKey(CitaviSettingsProperty property, string userId)
		{
			// Example: user id u1 and key Theme give u1_Theme. Keys that are not user-specific are
			// stored unchanged, so both kinds share the one table.
			return property.DesktopUserSpecific ? userId + "_" + property.Key : property.Key;
		}

		internal override Dictionary<string, string> Read(IEnumerable<CitaviSettingsProperty> collection, CancellationToken cancellationToken = default)
		{
			// A connection opened here is owned by this call; a connection that was already set is
			// left open for its owner.
			var disposeConnection = false;
			try
			{
				if (Connection == null)
				{
					Connection = GarretraSqlConnection.CreateAndOpen(_connectionString);
					disposeConnection = true;
				}

				EnsureInitialized();

				var dic = new Dictionary<string, string>();
				string userId = null;

				using (var command = Connection.CreateCommand())
				{
					command.CommandText = $"SELECT [Value] FROM {QualifiedTableName} WHERE [Key] = @Key";
					// One command and one parameter serve all lookups; only the parameter's value
					// changes for each property.
					var keyParameter = command.AddParameterWithValue("@Key");

					foreach (var property in collection)
					{
						cancellationToken.ThrowIfCancellationRequested();
						// The user id is looked up when the first user-specific property arrives
						// and is then reused for the rest.
						if (property.DesktopUserSpecific && userId == null) userId = GetUserId();
						keyParameter.Value = GetKey(property, userId);

						var v = command.ExecuteScalar();
						// A missing row and a NULL value both give null. The dictionary is keyed
						// by the property's own key, not the stored user-prefixed one, and a
						// repeated property overwrites its earlier entry.
						dic[property.Key] = v == null || v == DBNull.Value ? null : v.ToString();
					}
				}

				return dic;
			}
			finally
			{
				// Only a connection opened in this call is disposed and cleared, so a Connection
				// set beforehand is left as it was.
				if (disposeConnection)
				{
					Connection.Dispose();
					Connection = null;
				}
			}
		}

		internal override async Task<Dictionary<string, string>> ReadAsync(IEnumerable<CitaviSettingsProperty> collection, CancellationToken cancellationToken)
		{
			var disposeConnection = false;
			try
			{
				if (Connection == null)
				{
					Connection = await GarretraSqlConnection.CreateAndOpenAsync(_connectionString, cancellationToken);
					disposeConnection = true;
				}

				await EnsureInitializedAsync(cancellationToken);

				var dic = new Dictionary<string, string>();
				string userId = null;

				using (var command = Connection.CreateCommand())
				{
					command.CommandText = $"SELECT [Value] FROM {QualifiedTableName} WHERE [Key] = @Key";
					var keyParameter = command.AddParameterWithValue("@Key");

					foreach (var property in collection)
					{
						// Same lookup as in Read: the user id is fetched once, for the first
						// user-specific property.
						if (property.DesktopUserSpecific && userId == null) userId = GetUserId();
						keyParameter.Value = GetKey(property, userId);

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
		/// A null value deletes the row, any other value replaces it (UPDATE, then INSERT when no row
		/// was there). Returns the number of items handed in.
		/// </summary>
		internal override int Write(IEnumerable<CitaviSettingsPropertyValue> collection, CancellationToken cancellationToken = default)
		{
			var disposeConnection = false;
			try
			{
				if (Connection == null)
				{
					Connection = GarretraSqlConnection.CreateAndOpen(_connectionString);
					disposeConnection = true;
				}

				EnsureInitialized();

				// Materialized once, because the items are scanned for user-specific properties
				// and then written.
				var values = collection.ToList();
				// An empty batch returns 0 after the table check but before any transaction is
				// opened.
				if (values.Count == 0) return 0;

				// The user id is fetched once for the whole batch, and only if some property needs
				// it.
				var userId = values.Any(value => value.Property.DesktopUserSpecific) ? GetUserId() : null;

				using (var transaction = Connection.BeginTransaction())
				using (var command = Connection.CreateCommand())
				{
					// A command on a connection with an open local transaction must be enlisted in
					// it, or SqlClient refuses to execute it.
					command.Transaction = transaction;
					var keyParameter = command.AddParameterWithValue("@Key");
					var valueParameter = command.AddParameterWithValue("@Value");

					foreach (var value in values)
					{
						cancellationToken.ThrowIfCancellationRequested();
						var serializedValue = value.SerializedValue;
						keyParameter.Value = GetKey(value.Property, userId);
						valueParameter.Value = (object)serializedValue ?? DBNull.Value;
						// The command text switches per item between DELETE and upsert, while the
						// two parameters stay bound.
						command.CommandText = GetWriteCommandText(serializedValue == null);
						command.ExecuteNonQuery();
					}

					// Rows change only if every item succeeded. An exception leaves the using
					// block without Commit, and disposing the transaction rolls it back.
					transaction.Commit();
				}

				// The count covers every item handed in, deletions included, whether or not a row
				// actually changed.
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

		internal override async Task<int> WriteAsync(IEnumerable<CitaviSettingsPropertyValue> collection, CancellationToken cancellationToken = default)
		{
			var disposeConnection = false;
			try
			{
				if (Connection == null)
				{
					Connection = await GarretraSqlConnection.CreateAndOpenAsync(_connectionString, cancellationToken);
					disposeConnection = true;
				}

				await EnsureInitializedAsync(cancellationToken);

				var values = collection.ToList();
				if (values.Count == 0) return 0;

				var userId = values.Any(value => value.Property.DesktopUserSpecific) ? GetUserId() : null;

				using (var transaction = Connection.BeginTransaction())
				using (var command = Connection.CreateCommand())
				{
					command.Transaction = transaction;
					var keyParameter = command.AddParameterWithValue("@Key");
					var valueParameter = command.AddParameterWithValue("@Value");

					foreach (var value in values)
					{
						var serializedValue = value.SerializedValue;
						keyParameter.Value = GetKey(value.Property, userId);
						valueParameter.Value = (object)serializedValue ?? DBNull.Value;
						command.CommandText = GetWriteCommandText(serializedValue == null);
						await command.ExecuteNonQueryAsync(cancellationToken);
					}

					// As in Write, nothing is committed unless every item was written.
					transaction.Commit();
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

		private string GetWriteCommandText(bool delete)
		{
			if (delete)
			{
				// SQL Server ignores the unused @Value, so one parameter set serves both statements.
				return $"DELETE FROM {QualifiedTableName} WHERE [Key] = @Key";
			}

			// The UPDATE runs first; when it matched no row, @@ROWCOUNT is 0 and the INSERT adds
			// the row, so one batch covers both new and existing keys.
			return $@"UPDATE {QualifiedTableName} SET [Value] = @Value WHERE [Key] = @Key;
IF @@ROWCOUNT = 0 INSERT INTO {QualifiedTableName} ([Key], [Value]) VALUES (@Key, @Value);";
		}

		#endregion
	}
}
