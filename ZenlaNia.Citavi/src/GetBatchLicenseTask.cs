/*
 * Runs hidden and never queues as pending. If a batch license can be loaded, it adds that license
 * to the engine's license list, and it always completes synchronously.
 */
using ZenlaNia.Citavi.Licensing;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
    public class GetBatchLicenseTask : BackgroundTask
    {
        internal GetBatchLicenseTask()
        {

        }

        public override bool AllowPending => false;

        public override bool Hidden => true;

        protected override Task RunAsync()
        {
            if (BatchLicense.TryLoad(out var license))
            {
                CitaviEngine.LicenseManager.Licenses.AddInternal(license);
            }

            return Task.CompletedTask;
        }
    }
}
