/*
 * Sets up a new SQLite project database. The file is created first, outside any transaction. Then
 * the text generated by CreateSQLiteProject runs as one command inside a transaction scope, which
 * commits only if Complete is reached.
 */
using System.Data;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Persistence.SqlScripts.SQLite;
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;

namespace ZenlaNia.Citavi.Persistence;

/// <summary>
/// Creates an empty SQLite database file and executes the CreateSQLiteProject
/// script in a transaction.
/// </summary>
internal static class SQLiteProjectCreator
{
    public static async Task CreateAsync(ProjectCreationOptions options, CancellationToken cancellationToken)
    {
        // options.ConnectionString is used as the file path here and as the connection string
        // below.
        SQLiteConnection.CreateFile(options.ConnectionString);

        using (TransactionScope scope = GarretraTransaction.CreateTransactionScope(DatabaseType.SQLite))
        using (GarretraSQLiteConnection connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(options.ConnectionString, cancellationToken))
        {
            try
            {
                using (DbCommand command = connectionInfo.CreateCommand())
                {
                    CreateSQLiteProject commandText = new CreateSQLiteProject();
                    command.CommandText = commandText.TransformText();
                    await command.ExecuteNonQueryAsync(cancellationToken);
                }

                // Without this call, disposing the scope rolls the script back, but the file
                // created above remains.
                scope.Complete();
            }
            catch (Exception ex)
            {
                // The failure is reported to telemetry and rethrown with its original stack; the
                // scope then rolls back on dispose.
                Telemetry.TrackException(ex);
                throw;
            }
        }
    }
}
