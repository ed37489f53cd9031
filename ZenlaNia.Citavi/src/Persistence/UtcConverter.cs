/*
 * Converts every stored date of a project from the project's local time to UTC, once. The public
 * ExecuteAsync checks the project, resolves the time zone, and then either runs the conversion
 * against the desktop database or asks the cloud web API to do it. The local path updates each
 * date column of each table inside one transaction scope. Only after the scope completes does it
 * set ProjectSettings.IsUtc and save the settings, so a failed run leaves the flag false.
 */
using System;
using System.Data;
using System.Transactions;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZenlaNia.Citavi.Metadata;
using Microsoft.Data.SqlClient;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;
using System.Threading.Tasks;
using System.Data.Common;
using ZenlaNia.Azure;

namespace ZenlaNia.Citavi.Persistence
{
	internal static class UtcConverter
	{
		internal static Task ExecuteAsync(Project project, IProgress<PercentageAndTextProgressInfo> progress = null, CancellationToken cancellationToken = default, string timeZoneId = null, string contactKey = null)
		{
			if (project == null)
				throw new ArgumentNullException(nameof(project));

			if (project.ProjectSettings == null)
				throw new ArgumentNullException(nameof(project.ProjectSettings));

			// The shift is not idempotent, so a second run would move every date again; this guard
			// stops that.
			if (project.ProjectSettings.IsUtc)
				throw new InvalidOperationException("Project is already converted to Utc");

			// A null or empty id falls back to the machine's zone; an unknown id makes
			// FindSystemTimeZoneById throw.
			if (String.IsNullOrEmpty(timeZoneId))
				timeZoneId = TimeZoneInfo.Local.Id;

			var timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
			switch (project.ProjectType)
			{
				case ProjectType.DesktopSQLite:
				case ProjectType.DesktopSqlServer:
					return ExecuteAsync(project, timeZoneInfo, progress, cancellationToken);

				case ProjectType.DesktopCloud:
					// Progress messages are routed to ReportCloudProgress only when their key
					// matches this project's key.
					Guid id = GenericSignalRCallbackFactory.Register<Dictionary<string, string>>("ConvertToUtc", i => ReportCloudProgress(progress, i), i => (string)i == project.Key);

					try
					{
						return project.DesktopProjectConfiguration.CloudProjectInfo.WebApiClient.PostToCitaviApiAsJsonAsync("ConvertToUtc", new Dictionary<string, string>() { { "ConnectionId", CitaviEngine.AblyClient.ConnectionId }, { "TimeZoneId", timeZoneId } });
					}
					finally
					{
						GenericSignalRCallbackFactory.Unregister(id);
					}
			}
			// Project types other than the three handled above throw here.
			throw new NotSupportedException();
		}
		private static async Task ExecuteAsync(Project project, TimeZoneInfo timeZoneInfo, IProgress<PercentageAndTextProgressInfo> progress = null, CancellationToken cancellationToken = default, string contactKey = null)
		{
			if (timeZoneInfo == null)
				timeZoneInfo = TimeZoneInfo.Local;

			var tableDescriptors = TableDescriptor.GetTableDescriptors();
			// Progress is reported as an integer percent before each table. With 8 tables the
			// third report is 2 * 100 / 8 = 25, so 100 is never reported here; with no tables the
			// loop never divides.
			var totalCount = tableDescriptors.Count();
			var currentCount = 0;

			using (var ts = GarretraTransaction.CreateTransactionScope(project.PersistenceManager.DatabaseType, TransactionScopeOption.Required, System.Transactions.IsolationLevel.Unspecified))
			{
				using (var connection = await project.PersistenceManager.CreateAndOpenConnectionAsync(cancellationToken))
				using (var command = connection.CreateCommand())
				{
					// For SQL Server the next changeset number, the current one plus one, is
					// inserted into ChangesetConstraint inside the same transaction. The parameter
					// is cleared because the command is reused for the UPDATE statements, which
					// take none.
					if (project.ProjectType != ProjectType.DesktopSQLite)
					{
						var newChangesetNumber = await ChangesetManager.GetDatabaseChangesetAsync(DatabaseType.SqlServerLegacy, connection, project.PersistenceManager.Schema, cancellationToken) + 1;
						command.AddParameterWithValue("@Number", newChangesetNumber);
						command.CommandText = project.PersistenceManager.ReplaceSchema("INSERT INTO [Schema].ChangesetConstraint([Number]) VALUES (@Number)");
						await command.ExecuteNonQueryAsync();
						command.Parameters.Clear();
					}

					foreach (var descriptor in tableDescriptors)
					{
						// Cancellation is checked between tables and is also passed to each
						// UPDATE.
						cancellationToken.ThrowIfCancellationRequested();
						var message = $"{Entities.ResourceManager.GetString(descriptor.TableNamePlural)}...";
						progress.ReportSafe(message, ((currentCount * 100) / totalCount));
						await UpdateAsync(project, descriptor, command, cancellationToken, timeZoneInfo);
						++currentCount;
					}
				}

				// If any table fails, this is skipped, and disposing the scope does not commit.
				ts.Complete();
			}

			project.ProjectSettings.IsUtc = true;
			await project.ProjectSettings.SaveAsync();
		}
		private static async Task UpdateAsync(Project project, TableDescriptor tableDescriptor, DbCommand command, CancellationToken cancellationToken, TimeZoneInfo info)
		{
			// Each date is shifted by the offset its zone had at that date, to the minute: the
			// changes of the offset are found day by day (then to the minute) from 1970 to 2100, and
			// the SQL picks the shift of the range a date falls in; the last shift also holds after
			// 2100. The sign is reversed to go from local time to UTC: at +2 the SQL subtracts 120
			// minutes, at -5 it adds 300, at +5:30 it subtracts 330, and at 0 it adds 0.
			var shifts = new List<KeyValuePair<DateTime, int>>();
			var utcOffset = info.GetUtcOffset(new DateTime(1970, 1, 1));
			for (var day = new DateTime(1970, 1, 2); day.Year < 2100; day = day.AddDays(1))
			{
				if (info.GetUtcOffset(day) == utcOffset)
					continue;

				// Binary search between the last day with the old offset and this one: before
				// always keeps the old offset and change the new. A 1440-minute gap halves to 720,
				// then 360 and so on, until the two are one minute apart.
				var before = day.AddDays(-1);
				var change = day;
				while (change - before > TimeSpan.FromMinutes(1))
				{
					var middle = before.AddMinutes((int)(change - before).TotalMinutes / 2);
					if (info.GetUtcOffset(middle) == utcOffset)
						before = middle;
					else
						change = middle;
				}
				// The entry holds the old offset up to the change; after it, the new offset
				// becomes the one to compare against.
				shifts.Add(new KeyValuePair<DateTime, int>(change, -(int)utcOffset.TotalMinutes));
				utcOffset = info.GetUtcOffset(change);
			}
			shifts.Add(new KeyValuePair<DateTime, int>(new DateTime(2100, 1, 1), -(int)utcOffset.TotalMinutes));

			string dateAdd;

			switch (project.PersistenceManager.DatabaseType)
			{
				case DatabaseType.SQLite:
					// Formatted invariantly so the minus sign and digits do not follow the current
					// culture, and the fixed-width text dates compare in time order. For a zone at
					// +1 whose first change is to +2, the first branch reads WHEN datetime([DATE])
					// < key THEN '-60 minutes'.
					dateAdd = FormattableString.Invariant($"datetime([DATE], CASE{string.Concat(shifts.Select(i => FormattableString.Invariant($" WHEN datetime([DATE]) < '{i.Key:yyyy-MM-dd HH:mm:ss}' THEN '{i.Value} minutes'")))} ELSE '{shifts.Last().Value} minutes' END)");
					break;
				case DatabaseType.SqlServerCE:
				case DatabaseType.SqlServerLegacy:
					// dateadd takes a signed number of minutes. SQLite needs the 'N minutes' modifier,
					// and SQL Server reads the ISO form with T whatever its language.
					dateAdd = FormattableString.Invariant($"dateadd(minute, CASE{string.Concat(shifts.Select(i => FormattableString.Invariant($" WHEN [DATE] < '{i.Key:yyyy-MM-ddTHH:mm:ss}' THEN {i.Value}")))} ELSE {shifts.Last().Value} END, [DATE])");
					break;

				default:
					throw new InvalidOperationException();
			}

			// Only DateTime and nullable DateTime columns are converted; a table with none returns
			// without running a statement.
			var fields = tableDescriptor.GetInsertTableFieldDescriptors(project.PersistenceManager.DatabaseType).Where(i => i.DataType == typeof(DateTime) || i.DataType == typeof(DateTime?));

			if (fields?.Any() != true)
				return;

			foreach (var field in fields)
			{
				switch (project.ProjectType)
				{
					case ProjectType.DesktopSQLite:
						// [DATE] is replaced by the column name both in the argument and in every
						// WHEN. NULL dates stay NULL, through the WHERE clause here and through
						// the CASE for SQL Server.
						command.CommandText = project.PersistenceManager.ReplaceSchema($"UPDATE [Schema].[{tableDescriptor.TableName}] SET {field.FieldName} = {dateAdd.Replace("[DATE]", field.FieldName.ToString())} WHERE {field.FieldName} IS NOT NULL");
						break;

					case ProjectType.DesktopSqlServer:
						command.CommandText = project.PersistenceManager.ReplaceSchema($"UPDATE [Schema].[{tableDescriptor.TableName}] SET {field.FieldName} = CASE WHEN {field.FieldName} IS NULL THEN NULL ELSE {dateAdd.Replace("[DATE]", field.FieldName.ToString())} END;");
						break;

					default:
						throw new InvalidOperationException();
				}
				try
				{
					await command.ExecuteNonQueryAsync(cancellationToken);
				}
				catch (SqlException e)
				{
					// Only SqlException is tracked, with the data source, statement and project
					// key, before it is rethrown with its stack intact.
					Telemetry.TrackException(e, ("DataSource", command?.Connection?.DataSource), ("CommandText", command?.CommandText), ("ProjectKey", project?.Key));
					throw;
				}
			}
		}

		/// <summary>
		/// The server reports progress as message properties, like the web jobs
		/// (ProgressPercentage, ProgressText); missing or unreadable values are left out.
		/// </summary>
		private static void ReportCloudProgress(IProgress<PercentageAndTextProgressInfo> progress, IDictionary<string, string> properties)
		{
			if (progress is null || properties is null)
				return;

			// text may stay null when only a percentage arrives, so ProgressPercentage 40 alone
			// reports 40 with no text. A non-numeric percentage with text reports the text only,
			// and neither value reports nothing.
			properties.TryGetValue("ProgressText", out var text);
			if (properties.TryGetValue("ProgressPercentage", out var percentageText) &&
				int.TryParse(percentageText, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var percentage))
			{
				progress.ReportSafe(text, percentage);
			}
			else if (!string.IsNullOrEmpty(text))
			{
				progress.ReportSafe(text);
			}
		}
	}
}
