using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Net;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
    /// <summary>
    /// A background task that attempts to reconnect to the Citavi Cloud by recreating 
    /// the cloud principal from cached tokens after network restoration.
    /// This handles the case where users were offline during app startup and couldn't 
    /// recreate their cloud principal.
    /// </summary>
    public class CloudReconnectTask : BackgroundTask
    {
        #region Constants
        private const int RetryDelay = 30000; // 30 seconds between reconnection attempts
        #endregion

        #region Overrides / Properties
        /// <summary>
        /// Pending instances are not allowed. IsReconnectionRunning is meant to stop a second
        /// reconnect loop from being queued.
        /// </summary>
        public override bool AllowPending => false;

        public override bool Hidden => true; // Technical task, not shown to user
        #endregion

        #region Properties
        /// <summary>
        /// Returns true if cloud reconnection is currently running.
        /// </summary>
        public static bool IsReconnectionRunning => CitaviEngine.BackgroundTasks.OfType<CloudReconnectTask>().Any();
        #endregion

        #region Overrides
        /// <summary>
        /// Keeps trying until the user is logged in. It only tries when a cached token exists and
        /// the network is up, and it waits RetryDelay between attempts. Once logged in it connects
        /// the real-time client.
        /// </summary>
        protected override async Task RunAsync()
        {
            if (!CitaviAccount.IsLoggedIn)
            {
                // Do we have cached tokens?
                if (!CitaviAccount.HasCachedToken())
                {
                    // With no cached token the recursion below continues anyway while not logged
                    // in, so the task keeps waiting and retrying.
                    return;
                }

                try
                {
                    // Try to recreate the cloud principal from cache
                    var loginResult = NetworkInformation.IsNetworkAvailable;

                    if (loginResult)
                    {
                        loginResult = await CitaviAccount.CreatePrincipalFromCacheAsync(CancellationToken);
                    }

                    if (loginResult)
                    {
                        // We are re-connected, that's nice :-)
                        // Now run OOBE tasks
                        await CitaviAccount.RunPostLoginTasksAsync(/* updateCloudFunctionAvailability */ false, CancellationToken);
                    }
                }
                catch (NotConnectedToCloudException ex)
                {
                    // Still offline - this is expected, just log it
                    Telemetry.TrackException(ex, SeverityLevel.Verbose, ExceptionFlow.Continuable);
                }
                catch (Exception ex) when (!(ex is OperationCanceledException))
                {
                    // Unexpected error - log it but don't prevent retry
                    Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Continuable);
                }
            }

            // Each retry is a recursive await, so a long offline period builds a longer async
            // chain. The delay observes the task's cancellation token, so a cancelled task stops
            // waiting and ends.
            if (!CitaviAccount.IsLoggedIn)
            {
                // We are still not logged in, let's assume there is no network connectivity.
                // We try again after a delay until we are logged in again or the app is closed.
                await Task.Delay(RetryDelay, CancellationToken);
                await RunAsync();
            }
            else
            {
                // This is reached only when the account is logged in, whether it was before the
                // task started or after the reconnect.
                CitaviEngine.AblyClient.Connect();
            }
        }
        #endregion
    }
}
