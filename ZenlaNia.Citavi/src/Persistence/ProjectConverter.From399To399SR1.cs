/*
 * Upgrades a 3.9.9 project database in place by adding a ReservedData TEXT column to the Account
 * and Role tables where it is absent, then setting DBVersion.ServiceRelease to 1, all in one
 * transaction that rolls back and rethrows on any failure.
 */
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
	internal static partial class ProjectConverter
	{
		internal static async Task Convert_399_To_399SR1(string filePath)
		{
			#region 3.9.9 => 3.9.9.1

			using (var connection = await GarretraSQLiteConnection.CreateAndOpenAsync(filePath, CancellationToken.None))
			{
				using (var transaction = connection.BeginTransaction())
				{
					try
					{
						using (var command = connection.CreateCommand())
						{
							var columns = DatabaseTool.GetTableColumns(command, "Account");

							// When no columns come back, the table is left unaltered.
							if (columns.Any())
							{
								// Checking first lets the conversion run again safely, since
								// SQLite rejects adding a column that already exists.
								var columnInfo = columns.Any(column => column.name == "ReservedData");

								if (!columnInfo)
								{
									command.CommandText = $@"ALTER TABLE {"Account"} ADD ReservedData TEXT";
									await command.ExecuteNonQueryAsync();
								}
							}

							columns = DatabaseTool.GetTableColumns(command, "Role");

							if (columns.Any())
							{
								var columnInfo = columns.Any(column => column.name == "ReservedData");

								if (!columnInfo)
								{
									command.CommandText = $@"ALTER TABLE {"Role"} ADD ReservedData TEXT";
									await command.ExecuteNonQueryAsync();
								}
							}

							// Runs last, so the version is marked only once both tables are
							// updated.
							command.CommandText = @"UPDATE DBVersion SET ServiceRelease = 1";
							await command.ExecuteNonQueryAsync();
						}
						transaction.Commit();
					}
					catch
					{
						transaction.Rollback();
						throw;
					}
				}
			}

			#endregion
		}
	}
}
