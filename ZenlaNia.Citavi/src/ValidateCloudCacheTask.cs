/*
 * Removes local caches of desktop-cloud projects that no longer appear among the account's project
 * roles from the Citavi web API. The call is skipped when no such cache exists. Any failure is
 * only logged, and no cache is removed then.
 */
using System;
using System.Linq;
using System.Net.Http;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Licensing;

namespace ZenlaNia.Citavi
{
    public class ValidateCloudCacheTask : BackgroundTask
    {
        #region Properties

        public override bool AllowPending => false;
        public override bool Hidden => true;

        #endregion Properties

        #region Methods

        protected override async System.Threading.Tasks.Task RunAsync()
        {
            var cloudCacheInfos = LocalCacheInfo.Instance.LocalProjectCacheInfos.Where(i => i.ProjectType == ProjectType.DesktopCloud).ToList();
            if (cloudCacheInfos.Any() == false)
                return;

            try
            {
                var response = await CitaviAccount.WebApiClient.GetFromCitaviApiAsync("GetProjectRoles", true);
                var projectRoles = await response.Content.ReadAsAsync<System.Collections.Generic.IEnumerable<CloudProjectRole>>();

                // A cache stays when any role's ProjectEntry.Key equals its key; for example,
                // caches A and B with a role only for A remove B.
                foreach (var cacheInfo in cloudCacheInfos)
                    if (projectRoles.Any(i => i.ProjectEntry.Key == cacheInfo.Key) == false)
                        LocalProjectCache.Remove(cacheInfo.Key);
            }
            catch (NotConnectedToCloudException nc)
            {
                // Being offline is logged as expected, and other errors are logged at error
                // severity; neither is rethrown.
                Telemetry.TrackException(nc, exceptionFlow: ExceptionFlow.Expected);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, severityLevel: SeverityLevel.Error, exceptionFlow: ExceptionFlow.Expected);
            }
        }

        #endregion Methods
    }
}
