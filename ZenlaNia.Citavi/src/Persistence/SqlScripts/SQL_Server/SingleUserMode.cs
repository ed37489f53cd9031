/*
 * Switches a database into single-user mode and back by rendering a script, splitting it into
 * batches with SqlServerProjectCreator.GORegex and running each batch on the connection with
 * logging. Start stores the connection and database name in static fields that Stop reuses, so
 * Start must complete before Stop.
 */
namespace ZenlaNia.Citavi.Persistence.SqlScripts.SQL_Server
{
  using System.Data.Common;
  using System.Threading;
  using System.Threading.Tasks;
  using ZenlaNia.Logging;

  public static class SingleUserMode
  {
    private static DbConnection _dbConnection;
    private static string _databaseName;

    public static BatchLogger BatchLogger { get; set; }
    public static bool IsActive { get; private set; }

    public static async Task Start(DbConnection connection, string databaseName, CancellationToken cancellationToken)
    {
      _dbConnection = connection;
      _databaseName = databaseName;

      var script = new SetSingleUserMode(databaseName).TransformText();

      foreach (var command in SqlServerProjectCreator.GORegex.Split(script))
      {
        await connection.ExecuteNonQueryCommandAndLogAsync(command, BatchLogger, cancellationToken);
      }

      // Set only after every batch succeeds; if one throws, IsActive stays false and Stop throws.
      IsActive = true;
    }
    public static async Task Stop(CancellationToken cancellationToken)
    {
      if (!IsActive)
      {
        throw new System.InvalidOperationException();
      }

      var script = new SetMultiUserMode(_databaseName).TransformText();

      foreach (var command in SqlServerProjectCreator.GORegex.Split(script))
      {
        await _dbConnection.ExecuteNonQueryCommandAndLogAsync(command, BatchLogger, cancellationToken);
      }

      IsActive = false;
    }
  }
}
