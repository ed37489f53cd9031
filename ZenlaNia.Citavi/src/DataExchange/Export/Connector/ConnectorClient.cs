using System.Threading.Tasks;
using Grpc.Core;
using System;
using ZenlaNia.ApplicationInsights;
using Qsrmessage;
using System.Diagnostics.CodeAnalysis;

namespace ZenlaNia.Citavi.DataExchange.Export.Connector
{
    /// <summary>
    /// Implementation of a client querying the Nvivo Connector.
    /// </summary>
    public class ConnectorClient : IConnectorClient
    {
        #region Constants

        /// <summary>
        /// Together with the retryCount &lt;= MaxRetryCount check, a failing statement is attempted
        /// four times in total: the first call plus three retries.
        /// </summary>
        private const int MaxRetryCount = 2;

        #endregion

        #region Fields

        private readonly MessageService.MessageServiceClient _client;

        #endregion

        public ConnectorClient(MessageService.MessageServiceClient client)
        {
            _client = client;
        }
        /// <summary>
        /// Executes a SQL statement against the project file.
        /// If it fails, a short delay is applied and the query is retried.
        /// </summary>
        /// <param name="sql">The SQL statement</param>
        /// <returns>A <see cref="Task"/> representing the query results</returns>
        public async Task<QueryReply> ExecStatementAsync(string sql)
        {
            var query = new QueryRequest { Message = sql };
            return await ExecStatementWithRetryAsync(query);
        }

        /// <summary>
        /// Executes a SQL statement against the project file.
        /// If it fails, retries the query after a short delay.
        /// Use it in case of database locked conditions.
        /// </summary>
        /// <param name="query">The query</param>
        /// <param name="retryCount">The retry count</param>
        /// <returns>A <see cref="Task"/> representing the query results</returns>
        private async Task<QueryReply> ExecStatementWithRetryAsync(QueryRequest query, int retryCount = 0)
        {
            try
            {
                return await _client.ExecStatementAsync(query);
            }
            catch (Exception exception)
            {
                // Every exception is retried, not only database-locked ones.
                if (retryCount <= MaxRetryCount)
                {
                    // Each retry waits 3 seconds, so a statement that keeps failing costs at least
                    // 9 seconds before it is given up.
                    await Task.Delay(3000);

                    return await ExecStatementWithRetryAsync(query, retryCount + 1);
                }

                // Only the last failure is tracked.
                Telemetry.TrackException(exception);

                // Callers get null instead of an exception and must check the reply.
                return null;
            }
        }
    }
}
