/*
 * Turns a connection string into a checked server setup. Initialize validates the string piece by
 * piece, normalizes it, and reports the outcome through Success and ErrorMessage rather than by
 * throwing. When a check is requested and the server answers, it also points DbServerSettings and
 * the license manager at the new string and restarts DbServer license collection. Connections are
 * then opened from the stored ConnectionString, and IsDbServerAdmin uses one to test role
 * membership.
 */
using Microsoft.Data.SqlClient;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using System;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
	public partial class SqlServerInfo
	{
		#region Constructors
		internal SqlServerInfo(CitaviEngineSettings settings, bool checkConnection = true)
		{
			Initialize(settings, checkConnection);
		}

		public SqlServerInfo(string connectionString, bool checkConnection = true)
		{
			Initialize(connectionString, checkConnection);
		}
		#endregion

		#region Properties
		public string ConnectionIdentifier { get; private set; }

		public string ConnectionString { get; private set; }

		internal string ErrorMessage { get; private set; }

		public bool Initializing { get; private set; }

		public DbServerLicense License { get; private set; }

		public DbServerLicenseType LicenseType { get; private set; }

		public bool Success { get; private set; }
		#endregion

		#region Methods
		/// <summary>
		/// Throws InvalidOperationException when Initialize returned before storing a string, such
		/// as for an empty or unparsable input.
		/// </summary>
		internal GarretraSqlConnection CreateAndOpenConnection()
		{
			if (string.IsNullOrEmpty(ConnectionString))
			{
				throw new InvalidOperationException($"{nameof(ConnectionString)} must not be null or empty");
			}
			return GarretraSqlConnection.CreateAndOpen(ConnectionString);
		}

		internal async Task<GarretraSqlConnection> CreateAndOpenConnectionAsync(CancellationToken cancellationToken = default)
		{
			if (string.IsNullOrEmpty(ConnectionString))
			{
				throw new InvalidOperationException($"{nameof(ConnectionString)} must not be null or empty");
			}
			return await GarretraSqlConnection.CreateAndOpenAsync(ConnectionString, cancellationToken);
		}

		/// <summary>
		/// The checkConnection argument is forwarded, so this overload honours the caller's choice
		/// of whether to check the connection.
		/// </summary>
		internal void Initialize(CitaviEngineSettings settings, bool checkConnection = true) => Initialize(settings.General.DbServerConnectionString, checkConnection);

		void Initialize(string connectionString, bool checkConnection = true)
		{
			// Cleared first so that calling Initialize again with a failing string cannot leave an
			// earlier true in place.
			Success = false;

			if (string.IsNullOrEmpty(connectionString))
			{
				ErrorMessage = Resources.Strings.SqlServerInfo_IllegalConnectionString;
				return;
			}
			CitaviSqlConnectionStringBuilder connectionStringBuilder;
			try
			{
				connectionStringBuilder = new CitaviSqlConnectionStringBuilder(connectionString);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error);
				ErrorMessage = Resources.Strings.SqlServerInfo_IllegalConnectionString;
				return;
			}

			// Checks run in a fixed order and stop at the first problem, so only one ErrorMessage
			// is reported: server first, then database, then a user name unless integrated
			// security is on.
			if (string.IsNullOrEmpty(connectionStringBuilder.DataSource))
			{
				ErrorMessage = Resources.Strings.SqlServerInfo_DataSourceMissing;
				return;
			}
			if (string.IsNullOrEmpty(connectionStringBuilder.InitialCatalog))
			{
				ErrorMessage = Resources.Strings.SqlServerInfo_InitialCatalogMissing;
				return;
			}
			if (!connectionStringBuilder.IntegratedSecurity && string.IsNullOrEmpty(connectionStringBuilder.UserID))
			{
				ErrorMessage = Resources.Strings.SqlServerInfo_UserMissing;
				return;
			}
			// Schema is cleared before the identifier and the stored string are derived, so both
			// come from the builder without a schema value.
			connectionStringBuilder.Schema = null;
			ConnectionIdentifier = connectionStringBuilder.Identifier;
			ConnectionString = connectionStringBuilder.ToString();
			// Without a check, Success becomes true without contacting the server and without
			// changing DbServerSettings or the license manager.
			if (checkConnection)
			{
				try
				{
					CheckConnection(ConnectionString);
					DbServerSettings.DbServerConnectionString = ConnectionString;
					CitaviEngine.LicenseManager.DbServerConnectionString = ConnectionString;
					// Existing DbServer licenses are dropped before collection restarts, so
					// licenses gathered for a previous string are not kept alongside the new ones.
					CitaviEngine.LicenseManager.Licenses.RemoveAllLicensesOfType<DbServerLicense>();
					CitaviEngine.LicenseManager.StartCollectingLicenses(LicenseCollectionType.DbServer);
				}
				catch (Exception ex)
				{
					// Any failure in this block, including one from the license manager, becomes
					// ErrorMessage. ConnectionString and ConnectionIdentifier stay set even though
					// Success remains false.
					ErrorMessage = StringUtility.FormatString(Resources.Strings.SqlServerInfo_ConnectionFailed, ex.Message);
					return;
				}
			}
			Success = true;
		}

		/// <summary>
		/// Returns true if the login belongs to the Citavi Project Creator role or to db_owner,
		/// checked in that order on one connection. IS_MEMBER yields 1, 0 or NULL, and the as int?
		/// cast turns DBNull into null, so only an exact 1 counts.
		/// </summary>
		public async Task<bool> IsDbServerAdmin(CancellationToken cancellationToken = default)
		{
			using (var connection = await CreateAndOpenConnectionAsync(cancellationToken))
			{
				using (var command = connection.CreateCommand())
				{
					command.CommandText =
						"SELECT IS_MEMBER('Citavi Project Creator')";
					using (var reader = await command.ExecuteReaderAsync(cancellationToken))
					{
						while (await reader.ReadAsync(cancellationToken))
						{

							if ((reader.GetValue(0) as int?) == 1)
							{
								return true;

							}
						}
					}

					// The command is reused only after the first reader has been disposed, so no
					// second active result set is needed.
					command.CommandText =
						"SELECT IS_MEMBER('db_owner')";
					using (var reader = await command.ExecuteReaderAsync(cancellationToken))
					{
						while (await reader.ReadAsync(cancellationToken))
						{
							if ((reader.GetValue(0) as int?) == 1)
							{
								return true;
							}
						}
					}
				}
			}

			return false;
		}
		#endregion
	}
}
