// Needs the engine (ZenlaNia.Citavi: SqlServerSyntaxVersion, DbServerLicense, CitaviSqlConnectionStringBuilder,
// SqlServerProjectCreator, SqlServerProjectDropper); built with the engine it references.
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi.DbServer.Management
{
	public partial class Server
	{
		#region Constants

		static readonly string LicenseTable = "[" + DbServerManagerConstants.SchemaName + "].[License]";

		#endregion

		#region Methods

		/// <summary>
		/// The syntax the program's scripts use on this server: Azure, or SQL Server 2012 and later (version 11), or 2008.
		/// </summary>
		public SqlServerSyntaxVersion ConvertToSyntaxVersion()
		{
			if (Properties.Type == ServerType.Azure)
				return SqlServerSyntaxVersion.Azure;

			return ProductMajorVersion >= 11 || ProductMajorVersion == 0 ? SqlServerSyntaxVersion.V2012 : SqlServerSyntaxVersion.V2008;
		}

		/// <summary>
		/// Stores the licence file's text in the database.
		/// </summary>
		public async Task CreateDatabaseLicenseAsync(string licenseData, DbServerLicense license, CancellationToken cancellationToken)
		{
			await ExecuteOnDatabaseAsync("insert into " + LicenseTable + " ([ID], [License]) values (@Id, @License)",
										 cancellationToken, ("@Id", license.Id), ("@License", licenseData));
		}

		/// <summary>
		/// Creates the project schema <paramref name="name"/>, owned as the signed-in user's right to create projects says.
		/// </summary>
		public async Task CreateDatabaseSchemaAsync(string name, IProgress<int> progress, CancellationToken cancellationToken)
		{
			var connectionString = new CitaviSqlConnectionStringBuilder(Database.ConnectionString, name).ToString(excludeInitialCatalog: false, PasswordHandling.ForceShow);
			var creator = new SqlServerProjectCreator(connectionString, CurrentUser?.GetUserNameForDatabaseRight(DatabaseRight.CopyProject), CurrentUser?.GetOwnerNameForDatabaseRight(DatabaseRight.CopyProject))
			{
				SyntaxVersion = ConvertToSyntaxVersion(),
				UseFileTable = Database.Properties.SupportsFileTable
			};
			await creator.CreateAsync(progress, cancellationToken);
			SqlServerExtensions._databaseSchemas.Remove(Database.Name);
		}

		public async Task DropDatabaseLicenseAsync(DbServerLicense license, CancellationToken cancellationToken)
		{
			await ExecuteOnDatabaseAsync("delete from " + LicenseTable + " where [ID] = @Id", cancellationToken, ("@Id", license.Id));
		}

		/// <summary>
		/// Drops the project schema with its tables and roles.
		/// </summary>
		public async Task DropDatabaseSchemaAsync(Schema schema, CancellationToken cancellationToken)
		{
			var connectionString = new CitaviSqlConnectionStringBuilder(Database.ConnectionString, schema.Name).ToString(excludeInitialCatalog: false, PasswordHandling.ForceShow);
			await new SqlServerProjectDropper(connectionString) { SyntaxVersion = ConvertToSyntaxVersion() }.DropAsync(cancellationToken, null);
			SqlServerExtensions._databaseSchemas.Remove(Database.Name);
			Database.Schemas.Remove(schema);
		}

		#endregion
	}
}
