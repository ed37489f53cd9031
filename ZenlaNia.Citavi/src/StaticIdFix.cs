/*
 * Holds pairs of knowledge item id and static id, then writes them in one pass either to the
 * database or to a cloud API. Callers fill StaticIds before calling ExecuteForDatabase or
 * ExecuteForCloud, and both methods clear the dictionary whether they succeed or fail. On an
 * exception, or when there is no cloud connection, the error goes to telemetry where there is one,
 * and the in-memory static ids of every listed knowledge item are set back to null.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;

namespace ZenlaNia.Citavi;

internal class StaticIdFix
{
    #region Properties

    /// <summary>
    /// The key is the knowledge item id and the value is the single static id stored for that item.
    /// </summary>
    internal Dictionary<Guid, Guid> StaticIds { get; } = new Dictionary<Guid, Guid>();

    internal DesktopProjectConfiguration DesktopProjectConfiguration { get; }
    #endregion Properties

    internal StaticIdFix(DesktopProjectConfiguration configuration)
    {
        DesktopProjectConfiguration = configuration;
    }

    internal async Task ExecuteForDatabase(DbConnection connection, CancellationToken cancellationToken)
    {
        try
        {
            // One command is reused for every row, and only the two parameter values change for
            // each pair.
            using var command = connection.CreateCommand();

            // The [Schema] token goes through the persistence manager's ReplaceSchema before the
            // command runs.
            command.CommandText = DesktopProjectConfiguration.Project.PersistenceManager.ReplaceSchema("update [Schema].KnowledgeItem set StaticIDs = @StaticIDs where ID = @ID");

            var parameterId = command.CreateParameter();
            parameterId.ParameterName = "@ID";
            parameterId.DbType = System.Data.DbType.Guid;

            command.Parameters.Add(parameterId);

            var parameterStaticIds = command.CreateParameter();
            parameterStaticIds.ParameterName = "@StaticIDs";
            parameterStaticIds.DbType = System.Data.DbType.String;

            command.Parameters.Add(parameterStaticIds);

            foreach (var keyValuePair in StaticIds)
            {
                parameterId.Value = keyValuePair.Key;
                // The column holds a JSON array with one string, so a Guid g is written as ["g"].
                parameterStaticIds.Value = $"[\"{keyValuePair.Value}\"]";
                await command.ExecuteNonQueryAsync(cancellationToken);
            }
        }
        catch (Exception e)
        {
            Telemetry.TrackException(e);
            Revert();
        }
        finally
        {
            // The dictionary is cleared only after the catch has called Revert, because Revert
            // iterates over these same pairs.
            StaticIds.Clear();
        }
    }

    internal async Task ExecuteForCloud(CancellationToken cancellationToken)
    {
        try
        {
            // Without a cloud connection nothing is posted, and the in-memory ids are reverted as
            // they would be on failure.
            if (!DesktopProjectConfiguration.CloudProjectInfo.CheckConnectedToCloud())
            {
                Revert();
                return;
            }

            // The whole dictionary is posted as JSON to the FixStaticIds endpoint in a single
            // request.
            var response = await DesktopProjectConfiguration.CloudProjectInfo.WebApiClient.PostToCitaviApiAsJsonAsync("FixStaticIds", StaticIds);

            // A non-success status code throws here, and the catch turns that into telemetry plus
            // a revert.
            response.EnsureSuccessStatusCode();
        }
        catch (Exception e)
        {
            Telemetry.TrackException(e);
            Revert();
        }
        finally
        {
            StaticIds.Clear();
        }
    }

    private void Revert()
    {
        foreach (var keyValuePair in StaticIds)
        {
            // Only the in-memory value data is reset; nothing is written back to the database or
            // the cloud here.
            DesktopProjectConfiguration.Project.AllKnowledgeItems.FindId(keyValuePair.Key)._valueData._staticIds = null;
        }
    }
}
