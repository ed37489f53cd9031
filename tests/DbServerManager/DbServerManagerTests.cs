/*
 * Tests the database-server manager's view models without a live server. Import entries turn the
 * signed-in user's database roles into a conversion permission and a status text. The connection
 * wizard's server and database pages build their names and choices from properties set directly.
 * The saved connection list is written and read back. ManagerSettingsTests points the per-user
 * settings location at a fresh folder through environment variables for each test, so it sits in a
 * collection that xUnit runs without parallel tests; its Dispose restores the variables and
 * deletes the folder.
 */
using System;
using System.IO;
using Xunit;
using ZenlaNia.Citavi.DbServer.Management;
using ZenlaNia.Citavi.DbServer.Management.Shell;
using Res = ZenlaNia.Resources.DbServerManager;

namespace ZenlaNia.Tests.DbServerManager
{
	/// <summary>
	/// Which version 5 databases the signed-in user may convert, and what the conversion list says.
	/// </summary>
	public class ConversionPermissionTests
	{
		/// <summary>
		/// Only the roles vary between cases; the server name and database name given here also
		/// feed the entry's ToString.
		/// </summary>
		static ImportDatabase Entry(DatabaseRole roles)
		{
			var server = new Server("Data Source=srv01;Initial Catalog=Library;Integrated Security=True");
			server.CurrentUser = new User(server.Database, "jane", UserType.WindowsUser) { DatabaseRoles = roles };
			return new ImportDatabase { Server = server, ServerEntry = new ServerEntry { Name = "srv01", DatabaseName = "Library" } };
		}

		/// <summary>
		/// A set holding AdministratorRole or ImportExportRole converts, and ProjectCreator beside
		/// ImportExportRole changes nothing; Owner together with UserManager does not suffice.
		/// </summary>
		[Theory]
		[InlineData(DatabaseRole.AdministratorRole, true)]
		[InlineData(DatabaseRole.ImportExportRole | DatabaseRole.ProjectCreator, true)]
		[InlineData(DatabaseRole.Owner | DatabaseRole.UserManager, false)]
		[InlineData(DatabaseRole.None, false)]
		public void Only_administrators_and_import_export_users_may_convert(DatabaseRole roles, bool canConvert)
		{
			var entry = Entry(roles);

			Assert.Equal(canConvert, entry.CanConvert);
			Assert.Equal(canConvert ? Res.DbServerManager_ConvertC5Db_ReadyInfo : Res.DbServerManager_ConvertC5Db_NoRightsInfo, entry.Info);
		}

		[Fact]
		public void The_list_follows_the_conversion_and_names_the_database_and_server()
		{
			var entry = Entry(DatabaseRole.AdministratorRole);

			// As ConvertionState moves from Converting to Error, Info moves from the converting
			// text to the failure text, and IsConverting turns from true back to false.
			entry.ConvertionState = ConvertionState.Converting;
			Assert.True(entry.IsConverting);
			Assert.Equal(Res.DbServerManager_ConvertC5Db_ConvertingInfo, entry.Info);
			entry.ConvertionState = ConvertionState.Error;
			Assert.False(entry.IsConverting);
			Assert.Equal(Res.DbServerManager_ConvertC5Db_FailedInfo, entry.Info);
			// ToString joins DatabaseName and Name, so Library and srv01 give this text.
			Assert.Equal("Library on server: srv01", entry.ToString());
		}
	}

	/// <summary>
	/// The data source the connection wizard builds from its server page.
	/// </summary>
	public class WizardConnectionTests
	{
		[Fact]
		public void A_network_server_gives_host_instance_and_port_and_needs_a_name()
		{
			// A network location with instance and port but no server name is not valid yet.
			var server = new WizardServer { ServerLocation = WizardServerLocation.Network, InstanceName = "CitaviServer", NetworkServerPort = "1433" };
			Assert.False(server.IsValid);

			server.NetworkServerName = "srv01";

			Assert.True(server.IsValid);
			// The data source is host, backslash, instance, then a comma and the port.
			Assert.Equal(@"srv01\CitaviServer,1433", server.ToString());
			// A port that is not a number makes the page invalid again.
			server.NetworkServerPort = "14x3";
			Assert.False(server.IsValid);
		}

		[Fact]
		public void An_existing_database_of_version_5_is_converted()
		{
			var server = new Server(@"Data Source=localhost\CitaviServer;Integrated Security=True");
			var old = new Database(server, "Old");
			old.Properties.Type = DatabaseType.Citavi5;
			// Old is marked as a version 5 database; Current keeps its default type.
			var database = new WizardDatabase { NewDatabaseName = "CitaviDB", ServerDatabases = new System.Collections.Generic.List<Database> { old, new Database(server, "Current") } };

			Assert.Equal("CitaviDB", database.ToString());
			// Before State is set to Exist, the new name is used and nothing is converted.
			Assert.False(database.ConvertToCitavi6);
			database.State = WizardDatabaseState.Exist;
			database.ExistingDatabaseName = "Old";
			// Conversion is chosen by the type of the named existing database: Old converts,
			// Current does not.
			Assert.True(database.ConvertToCitavi6);
			database.ExistingDatabaseName = "Current";
			Assert.False(database.ConvertToCitavi6);
		}
	}

	/// <summary>
	/// Runs alone: it points the process's application data folder elsewhere for a while.
	/// </summary>
	[CollectionDefinition(nameof(ApplicationDataCollection), DisableParallelization = true)]
	public class ApplicationDataCollection
	{
	}

	/// <summary>
	/// The manager's connection list is saved and loaded again, its connection strings encrypted.
	/// </summary>
	[Collection(nameof(ApplicationDataCollection))]
	public class ManagerSettingsTests : IDisposable
	{
		/// <summary>
		/// A new folder name per test instance, and xUnit creates the class anew for each test, so
		/// tests never share settings files.
		/// </summary>
		readonly string _folder = Path.Combine(Path.GetTempPath(), "dbsm-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Field initializers run before the constructor body, so both variables' original values
		/// are captured before the constructor overwrites them.
		/// </summary>
		readonly string _config = System.Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		readonly string _appData = System.Environment.GetEnvironmentVariable("APPDATA");

		public ManagerSettingsTests()
		{
			// The settings live in the user's application data: point it at a fresh folder.
			System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _folder);
			// APPDATA covers Windows, and XDG_CONFIG_HOME covers the Mono runtime's application
			// data folder on other systems.
			System.Environment.SetEnvironmentVariable("APPDATA", _folder);
		}

		public void Dispose()
		{
			// Setting a variable to null removes it, so a variable that was unset before the test
			// is unset again.
			System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _config);
			System.Environment.SetEnvironmentVariable("APPDATA", _appData);
			// The guard covers a test that stopped before anything was saved.
			if (Directory.Exists(_folder))
				Directory.Delete(_folder, true);
		}

		[Fact]
		public void Saved_connections_load_again_and_no_file_means_none()
		{
			// With no settings file in the fresh folder, Load returns an empty server list.
			Assert.Empty(SettingsProvider.Load().Servers);
			const string connectionString = "Data Source=srv01;Initial Catalog=Library;User ID=jane;Password=secret";
			var settings = new Settings { IgnoreGarvetro5Settings = true };
			// The entry holds only the encrypted form; the saved file is later searched for the
			// plain password.
			settings.Servers.Add(new ServerEntry { Name = "srv01", DatabaseName = "Library", ConnectionString = SqlConnectionParser.GetEncryptedConnectionString(connectionString) });

			SettingsProvider.Save(settings);
			var loaded = SettingsProvider.Load();

			// Exactly one settings.config must be written, in whatever subfolder below the
			// redirected folder.
			var file = Assert.Single(Directory.GetFiles(_folder, "settings.config", SearchOption.AllDirectories));
			Assert.DoesNotContain("secret", File.ReadAllText(file));
			Assert.True(loaded.IgnoreGarvetro5Settings);
			Assert.Equal("Library", Assert.Single(loaded.Servers).DatabaseName);
			// Decrypting the loaded string gives back the original connection string unchanged.
			Assert.Equal(connectionString, SqlConnectionParser.GetDecryptedConnectionString(loaded.Servers[0].ConnectionString));
			// LoadGarvetro5Settings finds no servers in the fresh folder either.
			Assert.Empty(SettingsProvider.LoadGarvetro5Settings().Servers);
		}
	}
}
