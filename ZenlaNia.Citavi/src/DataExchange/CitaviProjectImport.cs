/*
 * Reads categories, groups, keywords, libraries, periodicals, persons, publishers and series
 * titles out of a Citavi project and builds matching entity objects bound to a target project.
 * Each public import method first checks whether the engine already has the source project loaded
 * and, if so, returns that project's own list. Otherwise it switches on the project type. SQLite
 * and SQL Server sources are read row by row through a data reader and mapped by a private Load
 * helper; cloud sources go through ImportFromCloud, which fetches the subset as JSON from the web
 * API, strips the CreatedBy, CreatedOn, ModifiedBy and ModifiedOn properties and deserializes the
 * rest. Categories form a tree, so FillCategories rebuilds it from the link table and
 * ParseCloudCategories rebuilds it from parent IDs in the JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.ApplicationInsights;
using ConfigurationManager = System.Configuration.ConfigurationManager;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Contains methods of importing legacy Citavi project to other places.
	/// </summary>
	public static class CitaviProjectImport
	{
		/// <summary>
		/// Returns only the root categories, and each subcategory is reachable through its parent's
		/// child collection rather than from the returned list. The SQLite and SQL Server cases
		/// both funnel into FillCategories and differ only in how the connection is opened and
		/// which schema is passed for the [Schema] placeholder.
		/// </summary>
		public static async Task<IList<Category>> ImportCategoriesAsync(DesktopProjectConfiguration sourceDesktopConfiguration, Project targetProject, CancellationToken cancellationToken)
		{
			// When the engine already holds this source project, its category list is returned as
			// is and no database or web request is made.
			if (targetProject.Engine.Projects.IsLoaded(sourceDesktopConfiguration))
				return targetProject.Engine.Projects[sourceDesktopConfiguration].Categories;

			var categories = new List<Category>();
			// Declared outside the switch so that the using statement of each case can assign to
			// it.
			DbCommand command;

			switch (sourceDesktopConfiguration.ProjectType)
			{
				case ProjectType.DesktopSQLite:
					// The SQLite path passes an empty string as schema, while the SQL Server path
					// passes the schema name from the project configuration.
					using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(sourceDesktopConfiguration.ConnectionIdentifier, cancellationToken))
					using (command = connection.CreateCommand())
						await FillCategories(targetProject, command, string.Empty, categories, cancellationToken);
					break;
				case ProjectType.DesktopSqlServer:
					using (var connection = await sourceDesktopConfiguration.SqlServerProjectInfo.SqlServerInfo.CreateAndOpenConnectionAsync(cancellationToken))
					using (command = connection.CreateCommand())
						await FillCategories(targetProject, command, sourceDesktopConfiguration.SqlServerProjectInfo.Schema, 
							categories, cancellationToken);
					break;
				case ProjectType.DesktopCloud:
					// On the cloud path ImportFromCloud hands the JSON to ParseCloudCategories, so
					// the result is already a finished tree.
					return await ImportFromCloud<Category>(sourceDesktopConfiguration, targetProject,
						cancellationToken, CloudProjectSubset.Category);
				default:
					// Any project type other than the three handled above ends here with an
					// exception, even though the cloud case needs no connection.
					throw new ProjectTypeNotImplementedException();
			}
			return categories;
		}

		/// <summary>
		/// Rebuilds the category tree with three queries on one command: all categories with their
		/// source IDs, then the root links, then the parent-child links. Roots are appended to the
		/// caller's list in their stored Index order, and children are attached to their parents in
		/// batches. Rows whose IDs match no loaded category are logged as telemetry warnings and
		/// skipped, so they do not fail the import.
		/// </summary>
		private static async Task FillCategories(Project targetProject, DbCommand command, string schema,
			List<Category> categories, CancellationToken cancellationToken)
		{
			// int.Parse throws if the SqlCommandTimeout app setting is missing or is not a whole
			// number, so every SQLite and SQL Server import depends on that setting.
			command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);

			// Count
			command.CommandText = PersistenceManager.ReplaceSchema(@"SELECT COUNT(*) FROM [Schema].Category (nolock)", schema);
			// The count is read first so that an empty table returns before any other query runs
			// and so that the pair list below can be sized exactly.
			int numOfCategories = Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken));

			if (numOfCategories == 0)
				return;

			// Pairs each new Category with its source ID as text because the new objects are
			// created with Guid.Empty, and all later lookups match on this string.
			var loadedCategories = new List<KeyValuePair<Category, string>>(numOfCategories);

			// Fill
			command.CommandText = PersistenceManager.ReplaceSchema(@"SELECT ID, [Name] FROM [Schema].Category (nolock)", schema);
			using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
				while (await dataReader.ReadAsync(cancellationToken))
				{
					// Only the name is copied from the row at this point. Placement under the
					// project or under a parent happens in the later passes through SetParent.
					var category = new Category(targetProject, Guid.Empty, true);
					category._valueData.Name = dataReader[1].ToString();
					loadedCategories.Add(new KeyValuePair<Category, string>(category, dataReader[0].ToString()));
				} // using !
			
			// Fill roots :)
			command.CommandText = PersistenceManager.ReplaceSchema(@"SELECT SubcategoryID FROM [Schema].CategoryCategory (nolock) WHERE ParentCategoryID IS NULL ORDER BY [Index]", schema);
			using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
				while (await dataReader.ReadAsync(cancellationToken))
				{
					// Linear search over all loaded pairs for each root row. Find returns a
					// default pair when nothing matches, and its null Key is what the check below
					// relies on.
					var root = loadedCategories.Find(item => item.Value.Equals(dataReader[0].ToString(), StringComparison.Ordinal)).Key;

					if (root == null)
					{
						Telemetry.TrackTrace("Orphaned Category, Category not found", SeverityLevel.Warning, ("CategoryId", dataReader[0]));
					}
					else
					{
						// Roots are parented to the project itself and collected in the result
						// list in the query's Index order.
						root.SetParent(targetProject);

						categories.Add(root);
					}
				} // using !


			// Fill Subcategories
			command.CommandText = PersistenceManager.ReplaceSchema(@"SELECT ParentCategoryID, SubcategoryID FROM [Schema].CategoryCategory (nolock) WHERE NOT ParentCategoryID IS NULL ORDER BY ParentCategoryID, [Index]", schema);
			// Holds the parent whose children are being collected. Because rows are sorted by
			// ParentCategoryID, all children of one parent arrive together, and a change of that
			// ID ends a batch. Example: rows (P1,A), (P1,B), (P2,C) collect A and B, flush them to
			// P1 when P2 appears, and flush C to P2 after the loop.
			Category parentCategory = null;
			var subcategories = new List<Category>();
			using (var dataReader = await command.ExecuteReaderAsync(cancellationToken))
				while (await dataReader.ReadAsync(cancellationToken))
				{
					// Recovers the source ID of the current parent from the pair list so that the
					// incoming row's parent ID can be compared as text.
					var id = parentCategory is null ? null : loadedCategories.Find(item => item.Key.Id == parentCategory.Id).Value;

					// Is this a new parent category?
					if (parentCategory is null || !id.Equals(dataReader[0].ToString(), StringComparison.Ordinal))
					{
						// Add a new parent category and its subcategories to the collection
						if (parentCategory is not null)
						{
							// The gathered children, already in Index order from the query, are
							// handed to the parent in a single call.
							parentCategory._categories.AddItemRange(subcategories); // Add all subcategories as one block
							subcategories.Clear(); // Clear to prepare for adding new subcategories.
						}

						// If the new parent ID is unknown, parentCategory becomes null and the row
						// is skipped. Each further row with that same ID then takes the new-parent
						// branch again and logs its own warning.
						parentCategory = loadedCategories.Find(item => item.Value.Equals(dataReader[0].ToString())).Key;
						if (parentCategory == null)
						{
							Telemetry.TrackTrace("Orphaned Category-Categories relationship, ParentCategory not found", SeverityLevel.Warning, ("ParentCategoryId", dataReader[0]));
							continue;
						}

					} // If not, we keep adding the subcategories to our list.


					// Add subcategories
					var subcategory = loadedCategories.Find(item => item.Value.Equals(dataReader[1].ToString())).Key;
					// A missing child is logged and skipped, while the current batch for its
					// parent continues.
					if (subcategory == null)
					{
						Telemetry.TrackTrace("Orphaned Category-Categories relationship, SubCategory not found", SeverityLevel.Warning, ("SubcategoryId", dataReader[1]));
					}
					else
					{
						// The child is linked to its parent object right away but enters the
						// parent's child collection only when the batch is flushed.
						subcategory.SetParent(parentCategory);

						subcategories.Add(subcategory);
					}
				}
			// Add last parent category and its subcategories to the collection
			if (parentCategory is not null)
				parentCategory._categories.AddItemRange(subcategories);
		}


		/// <summary>
		/// Loads a Group list from any source, prepares them for target project.
		/// </summary>
		/// <param name="sourceDesktopConfiguration">Represents the source, this might be desktop SQLite project, cloud project or SQL Server project.</param>
		/// <param name="targetProject">Imports into this project</param>
		/// <param name="cancellationToken">Provides token for blocking the thread.</param>
		public static async Task<IList<Group>> ImportGroupsAsync(DesktopProjectConfiguration sourceDesktopConfiguration, Project targetProject, CancellationToken cancellationToken)
		{
			// An already loaded source short-circuits to its own Groups list, as in every list
			// import here.
			if (targetProject.Engine.Projects.IsLoaded(sourceDesktopConfiguration))
				return targetProject.Engine.Projects[sourceDesktopConfiguration].Groups;

			var groups = new List<Group>();
			switch (sourceDesktopConfiguration.ProjectType)
			{
				case ProjectType.DesktopSQLite:
					// The SQLite query uses the bare table name, while the SQL Server query
					// prefixes the schema passed through QuoteName. Both map each row through
					// LoadGroup.
					using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(sourceDesktopConfiguration.ConnectionIdentifier, cancellationToken))
					using (var command = connection.CreateCommand())
					{
						// Group is bracketed because GROUP is a reserved SQL keyword.
						command.CommandText = "SELECT * FROM [Group] (nolock)";
						command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
						using (var reader = await command.ExecuteReaderAsync(cancellationToken))
							while (await reader.ReadAsync(cancellationToken))
								groups.Add(LoadGroup(reader, targetProject));
					}
					break;

				case ProjectType.DesktopSqlServer:
					using (var connection = await sourceDesktopConfiguration.SqlServerProjectInfo.SqlServerInfo.CreateAndOpenConnectionAsync(cancellationToken))
					using (var command = connection.CreateCommand())
					{
						command.CommandText = "SELECT * FROM " + sourceDesktopConfiguration.SqlServerProjectInfo.Schema.QuoteName() + ".[Group] (nolock)";
						command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
						using (var reader = await command.ExecuteReaderAsync(cancellationToken))
							while (await reader.ReadAsync(cancellationToken))
								groups.Add(LoadGroup(reader, targetProject));
					}
					break;

				case ProjectType.DesktopCloud:
					// Groups need no special-case handler, so ImportFromCloud only removes the
					// created and modified properties before deserializing.
					return await ImportFromCloud<Group>(sourceDesktopConfiguration, targetProject, cancellationToken,
						CloudProjectSubset.GroupFull);

				default:
					throw new ProjectTypeNotImplementedException();
			}

			return groups;
		}

		/// <summary>
		/// Maps a row by column name, so the column order of SELECT * does not matter, but each
		/// named column must exist. A NULL Name or Notes becomes an empty string because
		/// DBNull.ToString returns string.Empty.
		/// </summary>
		private static Group LoadGroup(IDataReader sourceDataReader, Project targetProject)
		{
			// Like every entity built from a row in this class, the group is created with
			// Guid.Empty as its id and only its value fields are copied.
			var group = new Group(targetProject, Guid.Empty, true)
			{
				_valueData =
				{
					Name = sourceDataReader["Name"].ToString(),
					Notes = sourceDataReader["Notes"].ToString(),
				},
			};
			return group;
		}


		/// <summary>
		/// Loads the Keyword list from any kind of Citavi project and fills know values.
		/// </summary>
		/// <param name="sourceDesktopConfiguration">Desktop project that provides information about connecting the project.</param>
		/// <param name="targetProject">The project that imports for.</param>
		/// <param name="cancellationToken">Provides interruption for async operations.</param>
		public static async Task<IList<Keyword>> ImportKeywordsAsync(DesktopProjectConfiguration sourceDesktopConfiguration, Project targetProject, CancellationToken cancellationToken)
		{
			// Same flow as the group import, with rows mapped by LoadKeyword and the cloud case
			// requesting the keyword subset.
			if (targetProject.Engine.Projects.IsLoaded(sourceDesktopConfiguration))
				return targetProject.Engine.Projects[sourceDesktopConfiguration].Keywords;

			var keywords = new List<Keyword>();
			switch (sourceDesktopConfiguration.ProjectType)
			{
				case ProjectType.DesktopSQLite:
					// Each case opens its own connection and disposes it before returning, so no
					// connection outlives the call.
					using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(sourceDesktopConfiguration.ConnectionIdentifier, cancellationToken))
					using (var command = connection.CreateCommand())
					{
						command.CommandText = "SELECT * FROM Keyword (nolock)";
						command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
						using (var reader= await command.ExecuteReaderAsync(cancellationToken))
							while (await reader.ReadAsync(cancellationToken))
								keywords.Add(LoadKeyword(reader, targetProject));
					}
					break;

				case ProjectType.DesktopSqlServer:
					using (var connection = await sourceDesktopConfiguration.SqlServerProjectInfo.SqlServerInfo.CreateAndOpenConnectionAsync(cancellationToken))
					using (var command = connection.CreateCommand())
					{
						command.CommandText = "SELECT * FROM " + sourceDesktopConfiguration.SqlServerProjectInfo.Schema.QuoteName() + ".Keyword (nolock)";
						command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
						using (var reader= await command.ExecuteReaderAsync(cancellationToken))
							while (await reader.ReadAsync(cancellationToken))
								keywords.Add(LoadKeyword(reader, targetProject));
					}
					break;

				case ProjectType.DesktopCloud:
					return await ImportFromCloud<Keyword>(sourceDesktopConfiguration, targetProject, cancellationToken,
						CloudProjectSubset.KeywordFull);
				default:
					throw new ProjectTypeNotImplementedException();
			}

			return keywords;
		}
		
		/// <summary>
		/// Protected becomes false when the column is NULL. The &amp;&amp; short-circuit keeps
		/// GetBoolean, which cannot read a NULL, from being called on that row.
		/// </summary>
		private static Keyword LoadKeyword(IDataReader sourceDataReader, Project targetProject)
		{
			return new Keyword(targetProject, Guid.Empty, true)
			{
				_valueData =
				{
					Name = sourceDataReader["Name"].ToString(),
					Notes = sourceDataReader["Notes"].ToString(),
					Protected = sourceDataReader["Protected"] != DBNull.Value && sourceDataReader.GetBoolean(sourceDataReader.GetOrdinal("Protected")),
				}
			};
		}


		/// <summary>
		/// Loads the library list from any kind of Citavi project and fills know values.
		/// </summary>
		/// <param name="sourceDesktopConfiguration">Desktop project that provides information about connecting the project.</param>
		/// <param name="targetProject">The project that imports for.</param>
		/// <param name="cancellationToken">Provides interruption for async operations.</param>
		public static async Task<IList<Library>> ImportLibrariesAsync(DesktopProjectConfiguration sourceDesktopConfiguration, Project targetProject, CancellationToken cancellationToken)
		{
			// Same flow as the other list imports, with rows mapped by LoadLibrary.
			if (targetProject.Engine.Projects.IsLoaded(sourceDesktopConfiguration))
				return targetProject.Engine.Projects[sourceDesktopConfiguration].Libraries;

			var libraries = new List<Library>();
			switch (sourceDesktopConfiguration.ProjectType)
			{
				case ProjectType.DesktopSQLite:
					using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(sourceDesktopConfiguration.ConnectionIdentifier, cancellationToken))
					using (var command = connection.CreateCommand())
					{
						command.CommandText = "SELECT * FROM Library (nolock)";
						command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
						using (var reader = await command.ExecuteReaderAsync(cancellationToken))
							while (await reader.ReadAsync(cancellationToken))
								libraries.Add(LoadLibrary(reader, targetProject));
					}
					break;

				case ProjectType.DesktopSqlServer:
					using (var connection = await sourceDesktopConfiguration.SqlServerProjectInfo.SqlServerInfo.CreateAndOpenConnectionAsync(cancellationToken))
					using (var command = connection.CreateCommand())
					{
						command.CommandText = "SELECT * FROM " + sourceDesktopConfiguration.SqlServerProjectInfo.Schema.QuoteName() + ".Library (nolock)";
						command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
						using (var reader = await command.ExecuteReaderAsync(cancellationToken))
							while (await reader.ReadAsync(cancellationToken))
								libraries.Add(LoadLibrary(reader, targetProject));
					}
					break;

				case ProjectType.DesktopCloud:
					return await ImportFromCloud<Library>(sourceDesktopConfiguration, targetProject, cancellationToken,
						CloudProjectSubset.LibraryFull);

				default:
					throw new ProjectTypeNotImplementedException();
			}

			return libraries;
		}

		/// <summary>
		/// Copies only abbreviation, name and notes; unlike most other helpers here, no Protected
		/// flag is read for libraries.
		/// </summary>
		private static Library LoadLibrary(IDataReader sourceDataReader, Project targetProject)
		{
			return new Library(targetProject, Guid.Empty, true)
			{
				_valueData =
				{
					Abbreviation = sourceDataReader["Abbreviation"].ToString(),
					Name = sourceDataReader["Name"].ToString(),
					Notes = sourceDataReader["Notes"].ToString(),
				}
			};
		}


		/// <summary>
		/// Loads the Periodical list from any kind of Citavi project and fills know values.
		/// </summary>
		/// <param name="sourceDesktopConfiguration">Desktop project that provides information about connecting the project.</param>
		/// <param name="targetProject">The project that imports for.</param>
		/// <param name="cancellationToken">Provides interruption for async operations.</param>
		public static async Task<IList<Periodical>> ImportPeriodicalsAsync(DesktopProjectConfiguration sourceDesktopConfiguration, Project targetProject, CancellationToken cancellationToken)
		{
			// Same flow as the other list imports, with rows mapped by LoadPeriodical.
			if (targetProject.Engine.Projects.IsLoaded(sourceDesktopConfiguration))
				return targetProject.Engine.Projects[sourceDesktopConfiguration].Periodicals;

			var periodicals = new List<Periodical>();
			switch (sourceDesktopConfiguration.ProjectType)
			{
				case ProjectType.DesktopSQLite:
					using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(sourceDesktopConfiguration.ConnectionIdentifier, cancellationToken))
					using (var command = connection.CreateCommand())
					{
						command.CommandText = "SELECT * FROM Periodical (nolock)";
						command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
						using (var reader = await command.ExecuteReaderAsync(cancellationToken))
							while (await reader.ReadAsync(cancellationToken))
								periodicals.Add(LoadPeriodical(reader, targetProject));
					}
					break;

				case ProjectType.DesktopSqlServer:
					using (var connection = await sourceDesktopConfiguration.SqlServerProjectInfo.SqlServerInfo.CreateAndOpenConnectionAsync(cancellationToken))
					using (var command = connection.CreateCommand())
					{
						command.CommandText = "SELECT * FROM " + sourceDesktopConfiguration.SqlServerProjectInfo.Schema.QuoteName() + ".Periodical (nolock)";
						command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
						using (var reader = await command.ExecuteReaderAsync(cancellationToken))
							while (await reader.ReadAsync(cancellationToken))
								periodicals.Add(LoadPeriodical(reader, targetProject));
					}
					break;

				case ProjectType.DesktopCloud:
					return await ImportFromCloud<Periodical>(sourceDesktopConfiguration, targetProject, cancellationToken,
						CloudProjectSubset.PeriodicalFull);

				default:
					throw new ProjectTypeNotImplementedException();
			}

			return periodicals;
		}

		/// <summary>
		/// Besides the shared name, notes and Protected handling, it copies the ISSN and the three
		/// abbreviation columns. NULL in any text column becomes an empty string.
		/// </summary>
		private static Periodical LoadPeriodical(IDataReader sourceDataReader, Project targetProject)
		{
			return new Periodical(targetProject, Guid.Empty, true)
			{
				_valueData =
				{
					Issn = sourceDataReader["Issn"].ToString(),
					Name = sourceDataReader["Name"].ToString(),
					Notes = sourceDataReader["Notes"].ToString(),
					Protected = sourceDataReader["Protected"] != DBNull.Value && sourceDataReader.GetBoolean(sourceDataReader.GetOrdinal("Protected")),
					StandardAbbreviation = sourceDataReader["StandardAbbreviation"].ToString(),
					UserAbbreviation1 = sourceDataReader["UserAbbreviation1"].ToString(),
					UserAbbreviation2 = sourceDataReader["UserAbbreviation2"].ToString()
				}
			};
		}


		/// <summary>
		/// Loads the person list from any kind of Citavi project and fills know values.
		/// </summary>
		/// <param name="sourceDesktopConfiguration">Desktop project that provides information about connecting the project.</param>
		/// <param name="targetProject">The project that imports for.</param>
		/// <param name="cancellationToken">Provides interruption for async operations.</param>
		public static async Task<IList<Person>> ImportPersonsAsync(DesktopProjectConfiguration sourceDesktopConfiguration, Project targetProject, CancellationToken cancellationToken)
		{
			// Same flow as the other list imports, with rows mapped by LoadPerson.
			if (targetProject.Engine.Projects.IsLoaded(sourceDesktopConfiguration))
				return targetProject.Engine.Projects[sourceDesktopConfiguration].Persons;

			var persons = new List<Person>();
			switch (sourceDesktopConfiguration.ProjectType)
			{
				case ProjectType.DesktopSQLite:
					using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(sourceDesktopConfiguration.ConnectionIdentifier, cancellationToken))
					using (var command = connection.CreateCommand())
					{
						command.CommandText = "SELECT * FROM Person (nolock)";
						command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
						using (var reader = await command.ExecuteReaderAsync(cancellationToken))
							while (await reader.ReadAsync(cancellationToken))
								persons.Add(LoadPerson(reader, targetProject));
					}
					break;

				case ProjectType.DesktopSqlServer:
					using (var connection = await sourceDesktopConfiguration.SqlServerProjectInfo.SqlServerInfo.CreateAndOpenConnectionAsync(cancellationToken))
					using (var command = connection.CreateCommand())
					{
						command.CommandText = "SELECT * FROM " + sourceDesktopConfiguration.SqlServerProjectInfo.Schema.QuoteName() + ".Person (nolock)";
						command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
						using (var reader = await command.ExecuteReaderAsync(cancellationToken))
							while (await reader.ReadAsync(cancellationToken))
								persons.Add(LoadPerson(reader, targetProject));
					}
					break;

				case ProjectType.DesktopCloud:
					return await ImportFromCloud<Person>(sourceDesktopConfiguration, targetProject, cancellationToken,
						CloudProjectSubset.PersonFull);

				default:
					throw new ProjectTypeNotImplementedException();
			}

			return persons;
		}

		/// <summary>
		/// Text columns fall back to empty strings on NULL, and Protected falls back to false, as
		/// in the other helpers.
		/// </summary>
		private static Person LoadPerson(IDataReader sourceDataReader, Project targetProject)
		{
			// Sex becomes enum value 0 when the column is NULL. Otherwise the cast unboxes the
			// column value, which only succeeds if the provider boxes it as the enum's underlying
			// integer type, and throws InvalidCastException otherwise.
			return new Person(targetProject, Guid.Empty, true)
			{
				_valueData =
				{
					FirstName = sourceDataReader["FirstName"].ToString(),
					LastName = sourceDataReader["LastName"].ToString(),
					MiddleName = sourceDataReader["MiddleName"].ToString(),
					Abbreviation = sourceDataReader["Abbreviation"].ToString(),
					Prefix = sourceDataReader["Prefix"].ToString(),
					Protected = sourceDataReader["Protected"] != DBNull.Value && sourceDataReader.GetBoolean(sourceDataReader.GetOrdinal("Protected")),
					Sex = sourceDataReader["Sex"] == DBNull.Value ? 0 : (Sex)sourceDataReader["Sex"],
					Suffix = sourceDataReader["Suffix"].ToString(),
					Notes = sourceDataReader["Notes"].ToString(),
					Title = sourceDataReader["Title"].ToString()
				},
			};
		}


		/// <summary>
		/// Loads the publisher list from any kind of Citavi project and fills know values.
		/// </summary>
		/// <param name="sourceDesktopConfiguration">Desktop project that provides information about connecting the project.</param>
		/// <param name="targetProject">The project that imports for.</param>
		/// <param name="cancellationToken">Provides interruption for async operations.</param>
		public static async Task<IList<Publisher>> ImportPublishersAsync(DesktopProjectConfiguration sourceDesktopConfiguration, Project targetProject, CancellationToken cancellationToken)
		{
			// Same flow as the other list imports, with rows mapped by LoadPublisher.
			if (targetProject.Engine.Projects.IsLoaded(sourceDesktopConfiguration))
				return targetProject.Engine.Projects[sourceDesktopConfiguration].Publishers;

			var publishers = new List<Publisher>();
			switch (sourceDesktopConfiguration.ProjectType)
			{
				case ProjectType.DesktopSQLite:
					using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(sourceDesktopConfiguration.ConnectionIdentifier, cancellationToken))
					using (var command = connection.CreateCommand())
					{
						command.CommandText = "SELECT * FROM Publisher (nolock)";
						command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
						using (var reader = await command.ExecuteReaderAsync(cancellationToken))
							while (await reader.ReadAsync(cancellationToken))
								publishers.Add(LoadPublisher(reader, targetProject));
					}
					break;

				case ProjectType.DesktopSqlServer:
					using (var connection = await sourceDesktopConfiguration.SqlServerProjectInfo.SqlServerInfo.CreateAndOpenConnectionAsync(cancellationToken))
					using (var command = connection.CreateCommand())
					{
						// Setting the timeout before the text makes no difference because nothing
						// is sent until ExecuteReaderAsync.
						command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
						command.CommandText = "SELECT * FROM " + sourceDesktopConfiguration.SqlServerProjectInfo.Schema.QuoteName() + ".Publisher (nolock)";
						using (var reader = await command.ExecuteReaderAsync(cancellationToken))
							while (await reader.ReadAsync(cancellationToken))
								publishers.Add(LoadPublisher(reader, targetProject));
					}
					break;

				case ProjectType.DesktopCloud:
					return await ImportFromCloud<Publisher>(sourceDesktopConfiguration, targetProject, cancellationToken,
						CloudProjectSubset.PublisherFull);

				default:
					throw new ProjectTypeNotImplementedException();
			}

			return publishers;
		}

		/// <summary>
		/// Copies name, notes and the Protected flag, with NULL handled as in LoadKeyword.
		/// </summary>
		private static Publisher LoadPublisher(IDataReader sourceDataReader, Project targetProject)
		{
			return new Publisher(targetProject, Guid.Empty, true)
			{
				_valueData =
				{
					Name = sourceDataReader["Name"].ToString(),
					Notes = sourceDataReader["Notes"].ToString(),
					Protected = sourceDataReader["Protected"] != DBNull.Value && sourceDataReader.GetBoolean(sourceDataReader.GetOrdinal("Protected"))
				},
			};
		}


		/// <summary>
		/// Loads the seriestitle list from any kind of Citavi project and fills know values.
		/// </summary>
		/// <param name="sourceDesktopConfiguration">Desktop project that provides information about connecting the project.</param>
		/// <param name="targetProject">The project that imports for.</param>
		/// <param name="cancellationToken">Provides interruption for async operations.</param>
		public static async Task<IList<SeriesTitle>> ImportSeriesTitlesAsync(DesktopProjectConfiguration sourceDesktopConfiguration, Project targetProject, CancellationToken cancellationToken)
		{
			// Same flow as the other list imports, except that the cloud case passes a handler
			// that edits each JSON entity before deserializing.
			if (targetProject.Engine.Projects.IsLoaded(sourceDesktopConfiguration))
				return targetProject.Engine.Projects[sourceDesktopConfiguration].SeriesTitles;

			var seriesTitles = new List<SeriesTitle>();
			switch (sourceDesktopConfiguration.ProjectType)
			{
				case ProjectType.DesktopSQLite:
					using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(sourceDesktopConfiguration.ConnectionIdentifier, cancellationToken))
					using (var command = connection.CreateCommand())
					{
						command.CommandText = "SELECT * FROM SeriesTitle (nolock)";
						command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
						using (var reader = await command.ExecuteReaderAsync(cancellationToken))
							while (await reader.ReadAsync(cancellationToken))
								seriesTitles.Add(LoadSeriesTitle(reader, targetProject));
					}
					break;

				case ProjectType.DesktopSqlServer:
					using (var connection = await sourceDesktopConfiguration.SqlServerProjectInfo.SqlServerInfo.CreateAndOpenConnectionAsync(cancellationToken))
					using (var command = connection.CreateCommand())
					{
						command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
						command.CommandText = "SELECT * FROM " + sourceDesktopConfiguration.SqlServerProjectInfo.Schema.QuoteName() + ".SeriesTitle (nolock)";
						using (var reader = await command.ExecuteReaderAsync(cancellationToken))
							while (await reader.ReadAsync(cancellationToken))
								seriesTitles.Add(LoadSeriesTitle(reader, targetProject));
					}
					break;

				case ProjectType.DesktopCloud:
					// The handler runs on every entity token before the common property removal
					// and drops EditorsIds, so the serializer never sees it. SelectToken returns
					// the value, and its Parent is the JProperty holding it, so removing that
					// JProperty deletes the key and value together.
					return await ImportFromCloud<SeriesTitle>(sourceDesktopConfiguration, targetProject, cancellationToken, CloudProjectSubset.SeriesTitleFull, token =>
					{
						token.SelectToken("EditorsIds")?.Parent.Remove();
					});

				default:
					throw new ProjectTypeNotImplementedException();
			}
			return seriesTitles;
		}

		/// <summary>
		/// Maps the same columns as LoadPeriodical apart from the ISSN, with the same NULL
		/// handling.
		/// </summary>
		private static SeriesTitle LoadSeriesTitle(IDataReader sourceDataReader, Project targetProject)
		{
			return new SeriesTitle(targetProject, Guid.Empty, true)
			{
				_valueData =
				{
					Name = sourceDataReader["Name"].ToString(),
					Notes = sourceDataReader["Notes"].ToString(),
					Protected = sourceDataReader["Protected"] != DBNull.Value && sourceDataReader.GetBoolean(sourceDataReader.GetOrdinal("Protected")),
					StandardAbbreviation = sourceDataReader["StandardAbbreviation"].ToString(),
					UserAbbreviation1 = sourceDataReader["UserAbbreviation1"].ToString(),
					UserAbbreviation2 = sourceDataReader["UserAbbreviation2"].ToString()
				},
			};
		}

		/// <summary>
		/// Fetches one entity subset from the Citavi web API and turns it into entities of the
		/// target project. Categories are routed to ParseCloudCategories, and every other type is
		/// deserialized directly.
		/// </summary>
		private static async Task<IList<T>> ImportFromCloud<T>(DesktopProjectConfiguration sourceDesktopConfiguration, Project targetProject, CancellationToken cancellation, CloudProjectSubset subset, Action<JToken> specialCasesHandler = null)
			where T : CitaviEntity
		{
			var jsonSerializerSettings = new JsonSerializerSettings();
			// The settings tie deserialized entities to the target project and use the CreateNewId
			// clone option for their ids.
			CitaviJsonConfig.Configure(jsonSerializerSettings,
				CitaviSerializationContextType.SerializeEverything,
				StreamingContextStates.All,
				
				CitaviEntityCloneOption.CreateNewId,
				targetProject);
			var serializer = JsonSerializer.Create(jsonSerializerSettings);

			// The subset enum's name is formatted into the query string, so
			// CloudProjectSubset.PersonFull becomes subset=PersonFull.
			var complete = await CitaviWebApiClient.GetFromCitaviApiAsync(
				sourceDesktopConfiguration.CloudProjectInfo.WebApiClient, $"CitaviEntities?subset={subset}&fullsubsetloadmode=all", true);


			var json = await complete.Content.ReadAsStringAsync();
			// Each child of the entities token is one entity, and all the edits below act on these
			// children in place.
			var ti = JObject.Parse(json).SelectToken("entities");
			// The optional type-specific handler runs before the common removals, so it still sees
			// the created and modified properties.
			if (specialCasesHandler != null)
				ti.ForEach(token => specialCasesHandler(token));
			// The null-conditional skips entities that lack the property, and removing the parent
			// JProperty drops the key together with its value.
			ti.ForEach(token => { token.SelectToken("CreatedBy")?.Parent.Remove(); });
			ti.ForEach(token => { token.SelectToken("CreatedOn")?.Parent.Remove(); });
			ti.ForEach(token => { token.SelectToken("ModifiedBy")?.Parent.Remove(); });
			ti.ForEach(token => { token.SelectToken("ModifiedOn")?.Parent.Remove(); });

			// Categories are not deserialized field by field but rebuilt as a tree. The as cast
			// succeeds because T is Category in this branch.
			if (typeof(T) == typeof(Category))
			{
				return ParseCloudCategories(ti, targetProject) as IList<T>;
			}
			// Each entity token becomes one object through the serializer configured above, and
			// the result keeps the order of the JSON array.
			return ti.Select(token => token.ToObject<T>(serializer)).ToList();
		}

		/// <summary>
		/// Rebuilds the category tree from flat JSON entries that each name their parent. Roots are
		/// created first, then children are created in repeated passes once their parent exists,
		/// and only the roots are returned.
		/// </summary>
		private static IList<Category> ParseCloudCategories(IEnumerable<JToken> tokens, Project project)
		{
			var categories = new List<Category>();
			var allCategories = new Dictionary<Guid, Category>();
			// A missing Id makes new Guid throw FormatException on the empty string. A missing or
			// unparsable ParentCategoryId becomes Guid.Empty, which makes the entry a root. Index
			// is read without a null check, so each entry must carry it.
			var buffer = tokens.Select(token => new DesktopMultiUserManager.SyncCategory
			{
				Id = new Guid(token.SelectToken("Id")?.Value<string>() ?? string.Empty),
				Name = token.SelectToken("Name")?.Value<string>() ?? string.Empty,
				ParentCategoryId = Guid.TryParse(token.SelectToken("ParentCategoryId")?.Value<string>(), out var parentCategoryId) ? parentCategoryId : Guid.Empty,
				Index = token.SelectToken("Index").Value<int>()
			}).ToList();

			// Roots are created in ascending Index order, which becomes their order in the
			// returned list.
			foreach (var syncCategory in buffer.Where(sc => sc.ParentCategoryId == Guid.Empty).OrderBy(sc => sc.Index))
			{
				syncCategory.ExistingCategory = new Category(project, syncCategory.Name);
				categories.Add(syncCategory.ExistingCategory);
				// Dictionary.Add throws ArgumentException if two entries share an Id, here and in
				// the child loop.
				allCategories.Add(syncCategory.Id, syncCategory.ExistingCategory);
			}

			// Each pass creates the entries whose parent already exists. Example: A is a root, B's
			// parent is A and C's parent is B; the first pass creates B, the second creates C, and
			// the third finds nothing and stops. Entries whose parent never appears, including
			// cycles, never qualify and are left out without a warning.
			while (true)
			{
				// Siblings share a parent created in an earlier pass, so they qualify in the same
				// pass, and sorting by Index orders each parent's children correctly. Setting
				// ExistingCategory keeps an entry from qualifying twice, which lets the loop end.
				var next = buffer.Where(sc => sc.ExistingCategory == null && allCategories.ContainsKey(sc.ParentCategoryId)).OrderBy(sc => sc.Index).ToList();
				if (!next.Any()) break;
				foreach (var sc in next)
				{
					var cat = allCategories[sc.ParentCategoryId];

					// Children use the constructor that takes the parent category, while roots use
					// the one that takes the project. The child is also added to the parent's
					// Categories right away.
					sc.ExistingCategory = new Category(cat, sc.Name);
					cat.Categories.Add(sc.ExistingCategory);
					allCategories.Add(sc.Id, sc.ExistingCategory);
				}
			}

			// Only roots are returned, and deeper levels are reachable through each category's
			// Categories collection.
			return categories;
		}

	}
}
