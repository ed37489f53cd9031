/*
 * Wraps a Microsoft.Data.SqlClient connection in a DbConnection subclass whose members forward to
 * the held SqlConnection. Only CreateAndOpen and CreateAndOpenAsync create instances, since the
 * constructor is private. They open the connection and dispose it if opening throws, so callers
 * get either an open connection or the exception.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// An open connection to a SQL Server (DbServer) database. SqlConnection is sealed, so this
	/// class passes every call on to the connection it holds.
	/// </summary>
	public class GarretraSqlConnection : DbConnection
	{
		#region Fields

		readonly SqlConnection _connection;

		#endregion

		#region Constructors

		GarretraSqlConnection(string connectionString)
		{
			// An empty string throws ArgumentNullException as well. The string is used as given,
			// without turning a path into a connection string as the SQLite wrapper does.
			if (string.IsNullOrEmpty(connectionString)) throw new ArgumentNullException(nameof(connectionString));

			_connection = new SqlConnection(connectionString);
		}

		#endregion

		#region Properties

		public SqlConnection Connection => _connection;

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

		public static GarretraSqlConnection CreateAndOpen(string connectionString)
		{
			var connection = new GarretraSqlConnection(connectionString);

			try
			{
				connection.Open();
			}
			catch
			{
				connection.Dispose();
				throw;
			}

			return connection;
		}

		public static async Task<GarretraSqlConnection> CreateAndOpenAsync(string connectionString, CancellationToken cancellationToken = default)
		{
			var connection = new GarretraSqlConnection(connectionString);

			try
			{
				// OpenAsync is overridden below to forward to SqlConnection, so the open runs
				// asynchronously and honours the cancellation token.
				await connection.OpenAsync(cancellationToken).ConfigureAwait(false);
			}
			catch
			{
				// The caller never receives the object, so it is disposed here before the
				// exception is rethrown with its stack trace intact.
				connection.Dispose();
				throw;
			}

			return connection;
		}

		public override void Open() => _connection.Open();

		public override Task OpenAsync(CancellationToken cancellationToken) => _connection.OpenAsync(cancellationToken);

		public override void Close() => _connection.Close();

		public override void ChangeDatabase(string databaseName) => _connection.ChangeDatabase(databaseName);

		public override void EnlistTransaction(System.Transactions.Transaction transaction) => _connection.EnlistTransaction(transaction);

		public override DataTable GetSchema() => _connection.GetSchema();

		public override DataTable GetSchema(string collectionName) => _connection.GetSchema(collectionName);

		public override DataTable GetSchema(string collectionName, string[] restrictionValues) => _connection.GetSchema(collectionName, restrictionValues);

		/// <summary>
		/// These hide the base methods to return SqlCommand and SqlTransaction. Code holding a
		/// DbConnection reference reaches CreateDbCommand and BeginDbTransaction instead.
		/// </summary>
		public new SqlCommand CreateCommand() => _connection.CreateCommand();

		public new SqlTransaction BeginTransaction() => _connection.BeginTransaction();

		protected override DbCommand CreateDbCommand() => _connection.CreateCommand();

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => _connection.BeginTransaction(isolationLevel);

		protected override void Dispose(bool disposing)
		{
			// The inner connection is released only when disposing is true, before the base class
			// cleans up.
			if (disposing) _connection.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// A null wrapper converts to null instead of throwing.
		/// </summary>
		public static implicit operator SqlConnection(GarretraSqlConnection connection) => connection?._connection;

		#endregion
	}
}
