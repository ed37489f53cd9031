/*
 * Wraps a System.Data.SQLite connection in a DbConnection subclass whose members forward to the
 * held SQLiteConnection. The constructor is private, so instances come only from CreateAndOpen or
 * CreateAndOpenAsync. These turn a file path or connection string into a connection string, open
 * it, and dispose it again if opening fails. The Connection property and the implicit conversion
 * hand out the inner connection to APIs that need SQLiteConnection itself.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// An open connection to a SQLite project, settings or cache file. SQLiteConnection is sealed,
	/// so this class passes every call on to the connection it holds.
	/// </summary>
	public class GarretraSQLiteConnection : DbConnection
	{
		#region Fields

		readonly SQLiteConnection _connection;

		#endregion

		#region Constructors

		GarretraSQLiteConnection(string filePathOrConnectionString)
		{
			var connectionString = ToConnectionString(filePathOrConnectionString);
			_connection = new SQLiteConnection(connectionString);
			// IsEncrypted is fixed here from the Password key of the final connection string. It
			// does not follow later changes to ConnectionString.
			IsEncrypted = !string.IsNullOrEmpty(new SQLiteConnectionStringBuilder(connectionString).Password);
		}

		#endregion

		#region Properties

		public SQLiteConnection Connection => _connection;

		/// <summary>
		/// Whether the file is opened with a password, i.e. is a protected project.
		/// </summary>
		public bool IsEncrypted { get; }

		public override string ConnectionString
		{
			get => _connection.ConnectionString;
			set => _connection.ConnectionString = value;
		}

		public override string Database => _connection.Database;

		public override string DataSource => _connection.DataSource;

		public override string ServerVersion => _connection.ServerVersion;

		public override ConnectionState State => _connection.State;

		#endregion

		#region Methods

		/// <summary>
		/// Callers pass either a built connection string or the bare path of the file.
		/// </summary>
		static string ToConnectionString(string filePathOrConnectionString)
		{
			if (string.IsNullOrEmpty(filePathOrConnectionString)) throw new ArgumentNullException(nameof(filePathOrConnectionString));

			// Any '=' marks a connection string, which passes through unchanged, e.g. "Data
			// Source=a.db". A bare path such as "a.db" goes to SQLiteCSBuilder.Build, so a path
			// that contains '=' is passed through as it is.
			return filePathOrConnectionString.IndexOf('=') >= 0 ?
				filePathOrConnectionString :
				SQLiteCSBuilder.Build(filePathOrConnectionString);
		}

		public static GarretraSQLiteConnection CreateAndOpen(string filePathOrConnectionString)
		{
			var connection = new GarretraSQLiteConnection(filePathOrConnectionString);

			try
			{
				connection.Open();
			}
			catch
			{
				// The caller never receives the object, so it is disposed here before rethrowing;
				// throw; keeps the original stack trace.
				connection.Dispose();
				throw;
			}

			return connection;
		}

		public static async Task<GarretraSQLiteConnection> CreateAndOpenAsync(string filePathOrConnectionString, CancellationToken cancellationToken = default)
		{
			var connection = new GarretraSQLiteConnection(filePathOrConnectionString);

			try
			{
				// No OpenAsync override exists in this class, so DbConnection's base
				// implementation runs: it calls Open synchronously and returns a finished task.
				await connection.OpenAsync(cancellationToken).ConfigureAwait(false);
			}
			catch
			{
				connection.Dispose();
				throw;
			}

			return connection;
		}

		public override void Open() => _connection.Open();

		public override void Close() => _connection.Close();

		public override void ChangeDatabase(string databaseName) => _connection.ChangeDatabase(databaseName);

		public override void EnlistTransaction(System.Transactions.Transaction transaction) => _connection.EnlistTransaction(transaction);

		public override DataTable GetSchema() => _connection.GetSchema();

		public override DataTable GetSchema(string collectionName) => _connection.GetSchema(collectionName);

		public override DataTable GetSchema(string collectionName, string[] restrictionValues) => _connection.GetSchema(collectionName, restrictionValues);

		/// <summary>
		/// These hide the base methods to return the SQLite types. Code holding a DbConnection
		/// reference reaches CreateDbCommand and BeginDbTransaction instead.
		/// </summary>
		public new SQLiteCommand CreateCommand() => _connection.CreateCommand();

		public new SQLiteTransaction BeginTransaction() => _connection.BeginTransaction();

		protected override DbCommand CreateDbCommand() => _connection.CreateCommand();

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => _connection.BeginTransaction(isolationLevel);

		protected override void Dispose(bool disposing)
		{
			// The inner connection is released only when disposing is true.
			if (disposing) _connection.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// A null wrapper converts to null instead of throwing.
		/// </summary>
		public static implicit operator SQLiteConnection(GarretraSQLiteConnection connection) => connection?._connection;

		#endregion
	}
}
