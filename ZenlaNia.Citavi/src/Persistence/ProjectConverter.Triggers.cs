using System;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Persistence
{
	/// <summary>
	/// The names the conversion steps use for taking the triggers that touch a table off before
	/// the table is rebuilt, and putting them back afterwards. They all come down to DropTriggers
	/// and RestoreTriggers.
	/// </summary>
	internal static partial class ProjectConverter
	{
		#region Methods

		internal static Task<string> DropTriggers(DbCommand command, string tableName) => command.DropTriggers(tableName, CancellationToken.None);

		internal static Task RestoreTriggers(DbCommand command, string triggerText) => command.RestoreTriggers(triggerText, CancellationToken.None);

		internal static Task<string> RedirectTriggersFrom(DbCommand command, string tableName, CancellationToken cancellationToken) => command.DropTriggers(tableName, cancellationToken);

		internal static Task RedirectTriggersTo(DbCommand command, string triggerText, CancellationToken cancellationToken) => command.RestoreTriggers(triggerText, cancellationToken);

		internal static Task RedirectTriggersRestore(DbCommand command, string triggerText, CancellationToken cancellationToken) => command.RestoreTriggers(triggerText, cancellationToken);

		internal static Task<string> CaptureTriggers(DbCommand command, string tableName, CancellationToken cancellationToken) => command.DropTriggers(tableName, cancellationToken);

		/// <summary>
		/// Given a table name, takes that table's triggers off and returns their text; given the
		/// text returned before, puts the triggers back and returns an empty string.
		/// </summary>
		internal static async Task<string> RedirectTriggers(this DbCommand command, string tableNameOrTriggerText, CancellationToken cancellationToken = default)
		{
			if (tableNameOrTriggerText != null && tableNameOrTriggerText.IndexOf("CREATE TRIGGER", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				await command.RestoreTriggers(tableNameOrTriggerText, cancellationToken);
				return string.Empty;
			}

			return await command.DropTriggers(tableNameOrTriggerText, cancellationToken);
		}

		#endregion
	}
}
