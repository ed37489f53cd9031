using System;
using System.Data.Common;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Data.SqlClient
{
	/// <summary>
	/// How <see cref="CitaviSqlConnectionStringBuilder.ToString(bool, PasswordHandling)"/> writes the password.
	/// Several names stand for the same handling.
	/// </summary>
	public enum PasswordHandling
	{
		/// <summary>The password in clear text, for opening a connection.</summary>
		Default,
		Include = Default,
		IncludeForSqlAuthentication = Default,
		ForceShow = Default,
		PassThrough = Default,
		Emit = Default,
		Decrypt = Default,
		DecryptPassword = Default,
		UseCredentialManagerInfo = Default,
		VerificationToken = Default,

		/// <summary>No password.</summary>
		Exclude,
		ExcludePassword = Exclude,
		DoNotIncludePassword = Exclude,
		Remove = Exclude,
		DoNeverSave = Exclude,

		/// <summary>The password replaced by a mask, for showing the connection string.</summary>
		Masked,

		/// <summary>The password encrypted for the current user, for storing the connection string.</summary>
		Encrypt,
		SecurePassword = Encrypt,
		AlwaysSaveIfNeeded = Encrypt
	}

	/// <summary>
	/// A SQL Server connection string of a DbServer project: the server's keywords plus the project's schema
	/// and whether the connection runs under impersonation. The password may be stored encrypted or masked.
	/// </summary>
	public class CitaviSqlConnectionStringBuilder
	{
		#region Fields

		public const string PasswordMask = "*****";
		const string EncryptedPrefix = "enc:";
		static readonly byte[] Entropy = Encoding.UTF8.GetBytes("CitaviSqlConnectionStringBuilder");

		public static readonly Regex DataSourceRegex = new Regex(@"(^|;)\s*(Data Source|Server|Address|Addr|Network Address)\s*=", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		public static readonly Regex InitialCatalogRegex = new Regex(@"(^|;)\s*(Initial Catalog|Database)\s*=", RegexOptions.IgnoreCase | RegexOptions.Compiled);
		public static readonly Regex SecurityRegex = new Regex(@"(^|;)\s*(Integrated Security|Trusted_Connection|User ID|UID|User)\s*=", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		readonly DbConnectionStringBuilder _builder = new DbConnectionStringBuilder();

		#endregion

		#region Constructors

		public CitaviSqlConnectionStringBuilder(string connectionString)
		{
			ConnectionStringWithSchema = connectionString;
		}

		public CitaviSqlConnectionStringBuilder(string connectionString, string schema) : this(connectionString)
		{
			Schema = schema;
		}

		#endregion

		#region Properties

		public string DataSource
		{
			get => Get("Data Source");
			set => Set("Data Source", value);
		}

		public string InitialCatalog
		{
			get => Get("Initial Catalog");
			set => Set("Initial Catalog", value);
		}

		public string UserID
		{
			get => Get("User ID");
			set => Set("User ID", value);
		}

		/// <summary>
		/// The password in clear text (an encrypted stored password is decrypted).
		/// </summary>
		public string Password
		{
			get
			{
				var stored = Get("Password");
				return stored != null && stored.StartsWith(EncryptedPrefix, StringComparison.Ordinal) ? DecryptPassword(stored.Substring(EncryptedPrefix.Length)) : stored;
			}
			set => Set("Password", value);
		}

		public bool IntegratedSecurity
		{
			get
			{
				var value = Get("Integrated Security");
				return value != null && (value.Equals("true", StringComparison.OrdinalIgnoreCase) || value.Equals("sspi", StringComparison.OrdinalIgnoreCase) || value.Equals("yes", StringComparison.OrdinalIgnoreCase));
			}
			set => Set("Integrated Security", value ? "True" : null);
		}

		public int ConnectTimeout
		{
			get => int.TryParse(Get("Connect Timeout"), out var seconds) ? seconds : 15;
			set => Set("Connect Timeout", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public bool MultipleActiveResultSets
		{
			get => string.Equals(Get("MultipleActiveResultSets"), "true", StringComparison.OrdinalIgnoreCase);
			set => Set("MultipleActiveResultSets", value ? "True" : null);
		}

		/// <summary>
		/// The project's schema in the database.
		/// </summary>
		public string Schema
		{
			get => Get("Schema");
			set => Set("Schema", value);
		}

		/// <summary>
		/// Whether the connection runs under another Windows account (user and password are that account's).
		/// </summary>
		public bool Impersonate
		{
			get => string.Equals(Get("Impersonate"), "true", StringComparison.OrdinalIgnoreCase);
			set => Set("Impersonate", value ? "True" : null);
		}

		public bool IsPasswordMasked => Get("Password") == PasswordMask;

		/// <summary>
		/// The project's name: its schema, else the database.
		/// </summary>
		public string Name => string.IsNullOrEmpty(Schema) ? InitialCatalog : Schema;

		/// <summary>
		/// The domain of the server name ("db.example.org" gives "example.org"); empty for a plain host name.
		/// </summary>
		public string ServerDomain
		{
			get
			{
				var host = (DataSource ?? string.Empty).Split('\\', ',')[0].Trim();
				if (host.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase)) host = host.Substring(4);
				var dot = host.IndexOf('.');
				return dot < 0 || System.Net.IPAddress.TryParse(host, out _) ? string.Empty : host.Substring(dot + 1);
			}
		}

		/// <summary>
		/// What identifies the project independent of the credentials: server, database and schema.
		/// </summary>
		public string Identifier => string.Join("|", (DataSource ?? string.Empty).Trim(), (InitialCatalog ?? string.Empty).Trim(), (Schema ?? string.Empty).Trim()).ToLowerInvariant();

		/// <summary>
		/// Same as <see cref="Identifier"/>.
		/// </summary>
		public string Key => Identifier;

		/// <summary>
		/// The connection string SQL Server takes: without schema and impersonation, password in clear text.
		/// </summary>
		public string ConnectionString
		{
			get => ToString(PasswordHandling.Default);
			set => ConnectionStringWithSchema = value;
		}

		/// <summary>
		/// The whole connection string, the program's own keywords (schema, impersonation) included.
		/// </summary>
		public string ConnectionStringWithSchema
		{
			get => _builder.ConnectionString;
			set
			{
				_builder.Clear();
				if (string.IsNullOrWhiteSpace(value)) return;
				var parsed = new DbConnectionStringBuilder { ConnectionString = value };
				foreach (string key in parsed.Keys) Set(NormalizeKey(key), Convert.ToString(parsed[key], System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		#endregion

		#region Methods

		public bool Remove(string keyword) => _builder.Remove(NormalizeKey(keyword));

		/// <summary>
		/// The connection string for SQL Server with the database; the user name only when <paramref name="writeUserName"/>,
		/// the password as <paramref name="writePassword"/> says.
		/// </summary>
		public string ToString(bool writeUserName, PasswordHandling writePassword) => ToString(false, writePassword, writeUserName);

		/// <summary>
		/// The whole connection string for SQL Server, the password in clear text when <paramref name="viewPassword"/>, else masked.
		/// </summary>
		public string ToString(bool viewPassword) => ToString(viewPassword ? PasswordHandling.ForceShow : PasswordHandling.Masked);

		public string ToString(PasswordHandling passwordHandling) => ToString(excludeInitialCatalog: false, passwordHandling);

		/// <summary>
		/// The connection string for SQL Server, without the program's own keywords and, when <paramref name="excludeInitialCatalog"/>,
		/// without the database; the password as <paramref name="passwordHandling"/> says (never with integrated security).
		/// </summary>
		public string ToString(bool excludeInitialCatalog, PasswordHandling passwordHandling, bool writeUserName = true)
		{
			var result = new DbConnectionStringBuilder();
			foreach (string key in _builder.Keys)
			{
				if (key == "Schema" || key == "Impersonate" || key == "Password") continue;
				if (excludeInitialCatalog && key == "Initial Catalog") continue;
				if (!writeUserName && key == "User ID") continue;
				result[key] = _builder[key];
			}

			var password = Password;
			if (!IntegratedSecurity && !string.IsNullOrEmpty(password))
			{
				switch (passwordHandling)
				{
					case PasswordHandling.Exclude:
						break;
					case PasswordHandling.Masked:
						result["Password"] = PasswordMask;
						break;
					case PasswordHandling.Encrypt:
						result["Password"] = IsPasswordMasked ? PasswordMask : EncryptedPrefix + EncryptPassword(password);
						break;
					default:
						if (!IsPasswordMasked) result["Password"] = password;
						break;
				}
			}
			return result.ConnectionString;
		}

		public override string ToString() => ToString(PasswordHandling.Masked);

		string Get(string key) => _builder.TryGetValue(key, out var value) ? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) : null;

		void Set(string key, string value)
		{
			if (value == null) _builder.Remove(key);
			else _builder[key] = value;
		}

		static string NormalizeKey(string key)
		{
			switch ((key ?? string.Empty).Trim().ToLowerInvariant())
			{
				case "server":
				case "address":
				case "addr":
				case "network address":
				case "data source":
					return "Data Source";
				case "database":
				case "initial catalog":
					return "Initial Catalog";
				case "uid":
				case "user":
				case "user id":
					return "User ID";
				case "pwd":
				case "password":
					return "Password";
				case "trusted_connection":
				case "integrated security":
					return "Integrated Security";
				case "timeout":
				case "connection timeout":
				case "connect timeout":
					return "Connect Timeout";
				case "schema":
					return "Schema";
				case "impersonate":
					return "Impersonate";
				case "multipleactiveresultsets":
				case "multiple active result sets":
					return "MultipleActiveResultSets";
				default:
					return key.Trim();
			}
		}

		static string EncryptPassword(string password) => Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), Entropy, DataProtectionScope.CurrentUser));

		static string DecryptPassword(string encrypted)
		{
			try
			{
				return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(encrypted), Entropy, DataProtectionScope.CurrentUser));
			}
			catch (Exception exception) when (exception is CryptographicException || exception is FormatException)
			{
				// Encrypted by another user or on another computer: the password must be entered again.
				return null;
			}
		}

		#endregion
	}
}
