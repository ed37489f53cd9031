/*
 * Static helpers that work straight from a connection string without needing an SqlServerInfo
 * instance. The methods that reach the server first pass the string through
 * CitaviSqlConnectionStringBuilder and use its normalized text, then open their own connection and
 * dispose it when done. CheckConnection proves a login works, and CreateConnectionFile and
 * GetConnectionStringFromFile write and read the same small XML format. The remaining methods list
 * project schemas or recently active project users, or look for the Citavi6.License table. The
 * listing methods come in pairs: the synchronous ones are lazy iterators that hold the connection
 * open while the caller enumerates, and the asynchronous ones read everything into a list first.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Persistence;
using System.Data.Common;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Xml;

namespace ZenlaNia.Citavi
{
	public partial class SqlServerInfo
	{
		#region Methods
		public static void CheckConnection(string connectionString)
		{
			// Round-tripping through the builder means the connection is opened with the builder's
			// normalized form rather than the caller's raw text.
			var cs = new CitaviSqlConnectionStringBuilder(connectionString);

			connectionString = cs.ToString();
			try
			{
				using (var connection = GarretraSqlConnection.CreateAndOpen(connectionString))
				{
					using(var command = connection.CreateCommand())
					{
						// A trivial catalog query confirms that the login can actually run a
						// statement against the database, which opening the connection alone does
						// not show.
						command.CommandText = "SELECT COUNT(*) FROM sys.Tables";
						command.ExecuteScalar();
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are logged as warnings and rethrown unchanged, so callers such as
				// Initialize still see the original exception and its message.
				Telemetry.TrackException(ex, SeverityLevel.Warning);
				throw;
			}
		}

		/// <summary>
		/// Writes a root element carrying the running version, with one Connection of type
		/// SqlServer whose ConnectionString child holds the string in its value attribute;
		/// GetConnectionStringFromFile reads back exactly that attribute. The string is written as
		/// given, without normalizing.
		/// </summary>
		public static void CreateConnectionFile(Stream output, string connectionString)
		{
			var settings = new XmlWriterSettings { Indent = true };
			using (var writer = XmlWriterSafe.Create(output, settings))
			{
				writer.WriteStartElement("CitaviDbServerConnectionFile");

				writer.WriteAttributeString("version", Environment.InformationalVersion.ToString());

				// Connection
				writer.WriteStartElement("Connection");
				writer.WriteAttributeString("type", "SqlServer");

				writer.WriteStartElement("ConnectionString");
				writer.WriteAttributeString("value", connectionString);
				writer.WriteEndElement(); // ConnectionString

				writer.WriteEndElement(); // Connection

				writer.WriteEndElement(); // CitaviDbServerConnectionFile
			}
		}

		/// <summary>
		/// Scans elements in document order and returns the value attribute of the first
		/// ConnectionString element that has one. Other elements and attributes are ignored, so the
		/// root and Connection wrappers are not checked. Returns an empty string when no such
		/// attribute exists.
		/// </summary>
		public static string GetConnectionStringFromFile(Stream input)
		{
			using (var reader = XmlReader.Create(input))
			{
				while (reader.ReadToElement())
				{
					if (reader.Name == "ConnectionString")
					{
						while (reader.MoveToNextAttribute())
						{
							if (reader.Name == "value")
							{
								// On an attribute node, ReadContentAsString yields the attribute's
								// text with XML escapes resolved.
								return reader.ReadContentAsString();
							}
						}
					}
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Lazy iterator: nothing is opened until the first MoveNext, and the connection stays open
		/// until enumeration ends or the enumerator is disposed.
		/// </summary>
		public static IEnumerable<DbServerProjectProxy> GetProjectProxies(string connectionString)
		{
			// MultipleActiveResultSets is required because command2 runs on the same connection
			// while dataReader is still open over the schema list.
			var cs = new CitaviSqlConnectionStringBuilder(connectionString)
			{
				MultipleActiveResultSets = true
			};

			connectionString = cs.ToString();

			using (var connection = GarretraSqlConnection.CreateAndOpen(connectionString))
			using (var command = connection.CreateCommand())
			{
				// A schema counts as a project only if it holds both a DBVersion and a TaskItem
				// table; other schemas on the server are ignored.
				command.CommandText =
					"select s.name " +
					"from sys.schemas s " +
					"where exists " +
					" (select t.object_id from sys.tables t where t.schema_id = s.schema_id AND t.name = N'DBVersion')" +
					" and " +
					"exists " +
					" (select t.object_id from sys.tables t where t.schema_id = s.schema_id AND t.name = N'TaskItem')";
				using (var dataReader = command.ExecuteReader())
				{
					while (dataReader.Read())
					{
						var info = new DbServerProjectProxy
						{
							Schema = dataReader.GetString(0)
						};
						using (var command2 = connection.CreateCommand())
						{
							try
							{
								// The schema name comes from the server and goes through
								// QuoteName, because identifiers cannot be passed as SQL
								// parameters.
								command2.CommandText = $"select WriteTest from {SqlCommandExtensions.QuoteName(info.Schema)}.DBVersion";
								command2.ExecuteScalar();
								info.Permission = ProjectDbPermission.Read;
							}
							catch (SqlException ex)
							{
								Telemetry.TrackException(ex, SeverityLevel.Warning);
								// If the login cannot even read DBVersion, the schema is skipped
								// entirely and never yielded; continue leaves the inner using,
								// which disposes command2.
								continue;
							}
							try
							{
								// Permission is probed by actually writing WriteTest = 1; if the
								// update fails, the project stays at Read and is still listed.
								command2.CommandText = $"update {SqlCommandExtensions.QuoteName(info.Schema)}.DBVersion set WriteTest = 1";
								command2.ExecuteNonQuery();
								info.Permission = ProjectDbPermission.Write;
							}
							catch (SqlException ex)
							{
								Telemetry.TrackException(ex, SeverityLevel.Warning);
							}

							// The same command2 is reused; its CommandText is replaced, and the
							// two parameters are added here because the earlier statements used
							// none.
							command2.CommandText = $"select [Key], [Value] from {SqlCommandExtensions.QuoteName(info.Schema)}.ProjectSettings where [Key] = @ColorSchemeIdentifier or [Key] = @Description";
							var keyParameter = Persistence.DatabaseTool.AddParameterWithValue(command2, "@ColorSchemeIdentifier", "ProjectSettings_ColorSchemeIdentifier_1");
							var descriptionParameter = Persistence.DatabaseTool.AddParameterWithValue(command2, "@Description", "ProjectSettings_Description_1");
							using (var dataReader2 = command2.ExecuteReader())
							{
								while (dataReader2.Read())
								{
									var key = dataReader2.GetString(0);
									// Keys are compared ordinally against the parameter values, so
									// a row matches only with exact case.
									if (key.Equals(keyParameter.Value.ToString(), StringComparison.Ordinal))
									{
										var value = dataReader2[1].ToString();
										// A null or empty value, or text that does not parse as a
										// ColorSchemeIdentifier ignoring case, falls back to
										// Default. A DBNull cell becomes an empty string through
										// ToString and so also gives Default.
										info.ColorSchemeIdentifier = !string.IsNullOrEmpty(value) && StringUtility.TryParseEnum<Drawing.ColorSchemeIdentifier>(value, out var colorScheme, true) ? colorScheme : Drawing.ColorSchemeIdentifier.Default;
									}
									else if (key.Equals(descriptionParameter.Value.ToString(), StringComparison.Ordinal))
									{
										info.Description = dataReader2[1].ToString();
									}
								}
							}
						}
						yield return info;
					}
				}
			}
		}

		/// <summary>
		/// Follows the same steps as GetProjectProxies, but collects every qualifying project into
		/// a list before the connection is closed, then returns the list.
		/// </summary>
		public static async Task<List<DbServerProjectProxy>> GetProjectProxiesAsync(string connectionString, CancellationToken cancellationToken)
		{
			var list = new List<DbServerProjectProxy>();

			var cs = new CitaviSqlConnectionStringBuilder(connectionString)
			{
				MultipleActiveResultSets = true
			};
			connectionString = cs.ToString();

			using (var connection = await GarretraSqlConnection.CreateAndOpenAsync(connectionString, cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText =
					"select s.name " +
					"from sys.schemas s " +
					"where exists " +
					" (select t.object_id from sys.tables t where t.schema_id = s.schema_id AND t.name = N'DBVersion')" +
					" and " +
					"exists " +
					" (select t.object_id from sys.tables t where t.schema_id = s.schema_id AND t.name = N'TaskItem')";
				using (var dataReader = await command.ExecuteReaderAsync())
				{
					while (await dataReader.ReadAsync())
					{
						var proxy = new DbServerProjectProxy
						{
							Schema = dataReader.GetString(0)
						};
						using (var command2 = connection.CreateCommand())
						{
							try
							{
								command2.CommandText = $"select WriteTest from {SqlCommandExtensions.QuoteName(proxy.Schema)}.DBVersion";
								await command2.ExecuteScalarAsync(cancellationToken);
								proxy.Permission = ProjectDbPermission.Read;
							}
							catch (SqlException ex)
							{
								Telemetry.TrackException(ex, SeverityLevel.Warning);
								// As in the synchronous version, a schema whose DBVersion cannot
								// be read is left out of the list.
								continue;
							}
							try
							{
								command2.CommandText = $"update {SqlCommandExtensions.QuoteName(proxy.Schema)}.DBVersion set WriteTest = 1";
								await command2.ExecuteNonQueryAsync(cancellationToken);
								proxy.Permission = ProjectDbPermission.Write;
							}
							catch (SqlException ex)
							{
								Telemetry.TrackException(ex, SeverityLevel.Warning);
							}

							command2.CommandText = $"select [Key], [Value] from {SqlCommandExtensions.QuoteName(proxy.Schema)}.ProjectSettings where [Key] = @ColorSchemeIdentifier or [Key] = @Description";
							var colorSchemeIdentifierParameter = Persistence.DatabaseTool.AddParameterWithValue(command2, "@ColorSchemeIdentifier", "ProjectSettings_ColorSchemeIdentifier_1");
							var descriptionParameter = Persistence.DatabaseTool.AddParameterWithValue(command2, "@Description", "ProjectSettings_Description_1");
							using (var dataReader2 = await command2.ExecuteReaderAsync(cancellationToken))
							{
								while (await dataReader2.ReadAsync(cancellationToken))
								{
									var key = dataReader2.GetString(0);
									if (key.Equals(colorSchemeIdentifierParameter.Value.ToString(), StringComparison.Ordinal))
									{
										var value = dataReader2.GetValue(1)?.ToString();
										// A value that fails to parse leaves ColorSchemeIdentifier
										// as the constructor set it, which is Default.
										if (!string.IsNullOrEmpty(value) && StringUtility.TryParseEnum<Drawing.ColorSchemeIdentifier>(value, out var colorScheme, true))
										{
											proxy.ColorSchemeIdentifier = colorScheme;
										}
									}
									else if (key.Equals(descriptionParameter.Value.ToString(), StringComparison.Ordinal))
									{
										proxy.Description = dataReader2.GetValue(1)?.ToString();
									}
								}
							}
						}
						list.Add(proxy);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Lazy iterator returning recently active users; the query names the Citavi6 schema
		/// directly instead of taking a schema argument.
		/// </summary>
		public static IEnumerable<DbServerProjectUser> GetProjectUsers(string connectionString)
		{
			var cs = new CitaviSqlConnectionStringBuilder(connectionString);

			connectionString = cs.ToString();

			using (var connection = GarretraSqlConnection.CreateAndOpen(connectionString))
			using (var command = connection.CreateCommand())
			{
				// DATEDIFF counts minute boundaries crossed, not elapsed time. LastAccess 10:00:59
				// with server time 10:02:00 gives 2 and is excluded after 61 seconds, while
				// 10:01:00 to 10:02:59 gives 1 and is kept.
				command.CommandText = "select UserId, ProjectName, Concurrent from Citavi6.[ProjectUser] where DATEDIFF (Minute, LastAccess, SYSDATETIME()) < 2;";
				using (var dataReader = command.ExecuteReader())
				{
					while (dataReader.Read())
					{
						// A NULL Concurrent column reads as false, whereas GetString throws on a
						// NULL UserId or ProjectName.
						var info = new DbServerProjectUser
						{
							UserId = dataReader.GetString(0),
							ProjectName = dataReader.GetString(1),
							Concurrent = !dataReader.IsDBNull(2) && dataReader.GetBoolean(2)
						};
						yield return info;
					}
				}
			}
		}

		/// <summary>
		/// Runs the same query as GetProjectUsers, but materializes the rows into a list so the
		/// connection is closed before returning.
		/// </summary>
		public static async Task<List<DbServerProjectUser>> GetProjectUsersAsync(string connectionString, CancellationToken cancellationToken)
		{
			var list = new List<DbServerProjectUser>();
			var cs = new CitaviSqlConnectionStringBuilder(connectionString);

			connectionString = cs.ToString();

			using (var connection = await GarretraSqlConnection.CreateAndOpenAsync(connectionString, cancellationToken))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "select UserId, ProjectName, Concurrent from Citavi6.[ProjectUser] where DATEDIFF (Minute, LastAccess, SYSDATETIME()) < 2;";
				using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
				{
					while (await dataReader.ReadAsync(cancellationToken))
					{
						var info = new DbServerProjectUser
						{
							UserId = dataReader.GetString(0),
							ProjectName = dataReader.GetString(1),
							Concurrent = !dataReader.IsDBNull(2) && dataReader.GetBoolean(2)
						};
						list.Add(info);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Returns true when INFORMATION_SCHEMA.TABLES lists a table named License in the Citavi6
		/// schema; only whether a row exists matters, not its content.
		/// </summary>
		public static async ValueTask<bool> IsLatestCitaviDBServerMajorVersionAsync(string connectionString, CancellationToken cancellationToken)
		{
			var cs = new CitaviSqlConnectionStringBuilder(connectionString);
			connectionString = cs.ToString();

			using (var connection = GarretraSqlConnection.CreateAndOpen(connectionString))
			using (var command = (SqlCommand)connection.CreateCommand())
			{
				// Each NVarChar parameter's size is set to the length of its fixed value, 7 for
				// Citavi6 and 7 for License.
				command.Parameters.Add("@SchemaName", System.Data.SqlDbType.NVarChar, "Citavi6".Length).Value = "Citavi6";
				command.Parameters.Add("@TableName", System.Data.SqlDbType.NVarChar, "License".Length).Value = "License";

				command.CommandText = $"" +
					"select 1 from INFORMATION_SCHEMA.TABLES where table_schema = @SchemaName and table_name = @TableName";
				using (var reader = await command.ExecuteReaderAsync())
				{
					return reader.HasRows;
				}
			}
		}
		#endregion
	}
}
