/*
 * Runs non-query SQL commands with logging through a BatchLogger. Each call writes a verbose entry
 * before and after execution. On failure it writes an error entry with the exception message,
 * stack trace, command text and any parameter names and values, then rethrows. The two connection
 * overloads build a command from raw SQL, optionally bind it to a transaction, and pass it to the
 * command-level method.
 */
using System;
using System.Data.Common;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Logging;

namespace ZenlaNia.Citavi;

public static class DbCommandLoggerExtensions
{
    public static async Task ExecuteNonQueryAndLogAsync(
        this DbCommand dbCommand,
        BatchLogger logger,
        CancellationToken cancellationToken
    )
    {
        try
        {
            // The logger is optional; with null the command still runs and failures still
            // propagate, only nothing is written.
            logger?.Verbose($"{DateTime.Now} - Executing SQL command", dbCommand.CommandText);

            await dbCommand.ExecuteNonQueryAsync(cancellationToken);

            logger?.Verbose($"{DateTime.Now} - Execution completed", string.Empty);
        }
        catch (Exception ex)
        {
            if (logger != null)
            {
                if (dbCommand.Parameters.Count == 0)
                {
                    // BatchLogger keeps one description; stack trace and command text go into it
                    // line by line.
                    logger?.Error(
                        $"{DateTime.Now} - Execution failed: {ex.Message}",
                        string.Join(Environment.NewLine, ex.StackTrace, dbCommand.CommandText)
                    );
                }
                else
                {
                    // Each parameter is prefixed with "; ", so the first two characters are cut
                    // off below; for parameters @a=1 and @b=2 the line reads "Parameters: Name:
                    // @a, Value: 1; Name: @b, Value: 2".
                    var parameterSB = new StringBuilder();

                    foreach (DbParameter parameter in dbCommand.Parameters)
                    {
                        parameterSB.Append($"; Name: {parameter.ParameterName}, Value: {parameter.Value}");
                    }
                    logger?.Error(
                        $"{DateTime.Now} - Execution failed: {ex.Message}",
                        string.Join(Environment.NewLine, ex.StackTrace, dbCommand.CommandText,
                            $"Parameters: {parameterSB.ToString(2, parameterSB.Length - 2)}")
                    );
                }
            }
            // Rethrowing with a bare throw keeps the original stack trace, so callers see the same
            // failure after it has been logged.
            throw;
        }
    }

    public static async Task ExecuteNonQueryCommandAndLogAsync(
        this DbConnection dbConnection,
        string sql,
        BatchLogger logger,
        CancellationToken cancellationToken
    )
    {
        // The command is disposed only after the awaited execution has finished.
        using var command = dbConnection.CreateCommand();
        command.CommandText = sql;

        await ExecuteNonQueryAndLogAsync(command, logger, cancellationToken);
    }

    public static async Task ExecuteNonQueryCommandAndLogAsync(
        this DbConnection dbConnection,
        string sql,
        BatchLogger logger,
        CancellationToken cancellationToken,
        DbTransaction transaction
    )
    {
        using var command = dbConnection.CreateCommand();
        // Set before execution so the command runs in the caller's transaction; committing or
        // rolling it back stays with the caller.
        command.Transaction = transaction;
        command.CommandText = sql;

        await ExecuteNonQueryAndLogAsync(command, logger, cancellationToken);
    }
}
