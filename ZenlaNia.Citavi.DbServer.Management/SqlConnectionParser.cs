using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.Data.SqlClient;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// Reads, changes and protects the SQL Server connection strings the DbServer manager keeps, and turns them
	/// into <see cref="Server"/> objects.
	/// </summary>
	public static class SqlConnectionParser
	{
		#region Constants

		static readonly byte[] Entropy = Encoding.UTF8.GetBytes("ZenlaNia.Citavi.DbServer.Management");

		#endregion

		#region Methods

		public static string AddInitialCatalog(string connectionString, string initialCatalog)
		{
			return new SqlConnectionStringBuilder(connectionString) { InitialCatalog = initialCatalog }.ConnectionString;
		}

		/// <summary>
		/// Removes the Windows account an integrated connection impersonates; other connections keep their sign-in.
		/// </summary>
		public static string ClearImpersonation(string connectionString)
		{
			var builder = new SqlConnectionStringBuilder(connectionString);
			if (builder.IntegratedSecurity)
			{
				builder.Remove("User ID");
				builder.Remove("Password");
			}
			return builder.ConnectionString;
		}

		public static Task<Server> ConvertToServerConnectionAsync(string connectionString)
		{
			return ConvertToServerConnectionAsync(connectionString, CancellationToken.None);
		}

		/// <summary>
		/// The server of the connection string: an Azure server, or a server whose logins the manager administers.
		/// A connection that carries its sign-in is read at once.
		/// </summary>
		public static async Task<Server> ConvertToServerConnectionAsync(string connectionString, CancellationToken cancellationToken)
		{
			var server = new Server(connectionString);
			if (server.Properties.Type != ServerType.Azure)
				server = new LocalSqlServer(connectionString);

			if (server.Properties.IsAuthenticated)
				await server.UpdateAsync(cancellationToken);
			return server;
		}

		/// <summary>
		/// The data source (server and instance) of the connection string.
		/// </summary>
		public static string GetDataSource(string connectionString)
		{
			return new SqlConnectionStringBuilder(connectionString).DataSource;
		}

		/// <summary>
		/// The connection string of a connection file: the value of its first ConnectionString element; empty
		/// when it has none.
		/// </summary>
		public static string GetConnectionStringByFile(string path)
		{
			using (var reader = XmlReader.Create(path))
			{
				while (reader.ReadToFollowing("ConnectionString"))
				{
					var value = reader.GetAttribute("value");
					if (value != null)
						return value;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Decrypts a connection string of <see cref="GetEncryptedConnectionString"/>; one that is not encrypted
		/// is returned as it is.
		/// </summary>
		public static string GetDecryptedConnectionString(string encryptedConnectionString)
		{
			if (string.IsNullOrEmpty(encryptedConnectionString) || IsValidConnectionString(encryptedConnectionString))
				return encryptedConnectionString;

			return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(encryptedConnectionString), Entropy, DataProtectionScope.CurrentUser));
		}

		/// <summary>
		/// The connection string encrypted for the current Windows user, so it can be kept in the settings file.
		/// </summary>
		public static string GetEncryptedConnectionString(string connectionString)
		{
			if (string.IsNullOrEmpty(connectionString))
				return connectionString;

			return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(connectionString), Entropy, DataProtectionScope.CurrentUser));
		}

		public static bool GetPooling(string connectionString)
		{
			return new SqlConnectionStringBuilder(connectionString).Pooling;
		}

		/// <summary>
		/// True when the text parses as a connection string that names a data source.
		/// </summary>
		public static bool IsValidConnectionString(string connectionString)
		{
			if (string.IsNullOrWhiteSpace(connectionString))
				return false;

			try
			{
				return !string.IsNullOrEmpty(new SqlConnectionStringBuilder(connectionString).DataSource);
			}
			catch (ArgumentException)
			{
				return false;
			}
			catch (FormatException)
			{
				return false;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}

		public static string RemoveInitialCatalog(string connectionString)
		{
			var builder = new SqlConnectionStringBuilder(connectionString);
			builder.Remove("Initial Catalog");
			return builder.ConnectionString;
		}

		/// <summary>
		/// Takes the Pooling keyword out, so the default applies again.
		/// </summary>
		public static string RemovePooling(string connectionString)
		{
			var builder = new SqlConnectionStringBuilder(connectionString);
			builder.Remove("Pooling");
			return builder.ConnectionString;
		}

		public static string SetPooling(string connectionString, bool pooling)
		{
			return new SqlConnectionStringBuilder(connectionString) { Pooling = pooling }.ConnectionString;
		}

		#endregion
	}
}
