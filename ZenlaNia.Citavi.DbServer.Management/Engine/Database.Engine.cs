// Needs the engine (ZenlaNia.Citavi: DbServerLicense, SqlServerDatabaseCreator); built with the engine it references.
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Persistence;

namespace ZenlaNia.Citavi.DbServer.Management
{
	public partial class Database
	{
		#region Variables

		DatabaseLicence _licence;

		#endregion

		#region Properties

		/// <summary>
		/// The database's licences, read on first use.
		/// </summary>
		public DatabaseLicence Licence => _licence ?? (_licence = new DatabaseLicence(DbServerLicense.GetLicenses(ConnectionString), Users.Count(user => user.CanUsePerSeatLicence)));

		#endregion

		#region Methods

		/// <summary>
		/// Creates the database with the program's schema, or only the schema where the database is there but empty.
		/// </summary>
		public async Task CreateIfNotExistsAsync(CancellationToken cancellationToken = default)
		{
			var exists = await Server.IsDatabaseAvailableAsync(Name, cancellationToken);
			if (exists && !await Server.IsDatabaseEmptyAsync(Name, cancellationToken))
				return;

			var creator = new SqlServerDatabaseCreator(SqlConnectionParser.RemoveInitialCatalog(SqlConnectionParser.SetPooling(ConnectionString, false)), Name)
			{
				IsDatabaseCreated = exists,
				SyntaxVersion = Server.ConvertToSyntaxVersion()
			};
			await creator.CreateAsync(cancellationToken);
			await Server.UpdateAsync(cancellationToken);
		}

		#endregion
	}
}
