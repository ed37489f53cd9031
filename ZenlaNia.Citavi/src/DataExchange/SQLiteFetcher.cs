/*
 * Reads SQLite tables into DataTables for import. FetchAsync takes the file name and table name
 * from the FileImportDataExchangeProperty, loads every row of that table and wraps the rows in a
 * DataTableFetchResultSet. The static helpers list a file's table names and load a named table
 * without a fetcher. Table names go through QuoteIdentifier before they are placed inside brackets
 * in the query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
  public sealed class SQLiteFetcher : Fetcher
  {
    #region Constructors

    public SQLiteFetcher() { }
    #endregion
    #region Properties

    /// <summary>
    /// Needs DataExchangeProperty to be a FileImportDataExchangeProperty whose Args[0] holds the
    /// table name as a string. Otherwise the "as" casts give null or the access throws.
    /// </summary>
    private string TableName => (DataExchangeProperty as FileImportDataExchangeProperty).Args[0] as string;
    #endregion
    #region Methods

    public async override Task<IFetchResultSet> FetchAsync(CancellationToken token)
    {
      var cs = "Data Source=" + (DataExchangeProperty as FileImportDataExchangeProperty).FileName + ";Version=3;";

      DataTable dt = new DataTable();
      try
      {
        using (var conn = new SQLiteConnection(cs))
        {
          await conn.OpenAsync();
          using (var cm = new SQLiteCommand("select * FROM [" + QuoteIdentifier(TableName) + "]", conn))
          {
            using (var da = new SQLiteDataAdapter(cm))
            {
              da.Fill(dt);
            }
          }

        }
      }
      catch (Exception e)
      {
        // FetchAsync logs and rethrows, whereas the static helpers below log and return what they
        // have.
        ApplicationInsights.Telemetry.TrackException(e, ApplicationInsights.SeverityLevel.Error, ApplicationInsights.ExceptionFlow.Rethrow);
        throw;
      }
      return new DataTableFetchResultSet(dt);
    }

    public static async Task<List<string>> GetTableNamesAsync(string fileName)
    {
      var tableNames = new List<string>();

      try
      {
        using (var connectionInfo = await GarretraSQLiteConnection.CreateAndOpenAsync(fileName, CancellationToken.None))
        {
          using (var command = connectionInfo.CreateCommand())
          {
            // Column 1 of sqlite_master is the name column, and the names come back in
            // alphabetical order.
            command.CommandText = "SELECT * FROM sqlite_master WHERE type='table' ORDER BY name";

            using (var reader = await command.ExecuteReaderAsync())
            {
              while (await reader.ReadAsync())
                tableNames.Add(reader.GetString(1));
            }
          }
        }
      }
      catch (Exception e)
      {
        // On failure the names read so far are returned, possibly none.
        ApplicationInsights.Telemetry.TrackException(e);
      }
      return tableNames;
    }

    public static DataTable SQLiteTable2DataTable(string fileName, string tableName)
    {
      var cs = "Data Source=" + fileName + ";Version=3;";

      DataTable dt = new DataTable();
      try
      {
        using (var conn = new SQLiteConnection(cs))
        {
          conn.Open();
          using (var cm = new SQLiteCommand("select * FROM [" + QuoteIdentifier(tableName) + "]", conn))
          {
            using (var da = new SQLiteDataAdapter(cm))
            {
              da.Fill(dt);
            }
          }

        }
      }
      catch (Exception e)
      {
        // On failure the table comes back empty or partly filled.
        ApplicationInsights.Telemetry.TrackException(e);
      }
      return dt;

    }

    static string QuoteIdentifier(string name)
    {
      // Doubling "]" keeps the name a single bracketed identifier, so "a]b" becomes "a]]b". A null
      // name stays null.
      return name?.Replace("]", "]]");
    }
    #endregion
  }
}
