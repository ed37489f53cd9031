/*
 * Runs hidden and never queues as pending. It checks whether the database server can be reached
 * and stores the result in the static DbServerLicense.IsOffline. When the server is online, it
 * clears any offline expiry date earlier taken from the server, loads the compiled license and
 * evaluates the user against it. It then registers the license and asks the account service for an
 * offline date for non-concurrent licenses. GetDbServerOfflineDate must run after AddInternal,
 * because it looks the license up in the engine's license list.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Licensing;
using System;
using System.Threading.Tasks;
using System.Linq;
using Microsoft.Data.SqlClient;

namespace ZenlaNia.Citavi
{
    public class DbServerLicenseTask : BackgroundTask
    {
        private const int DbServerConnectionTimout = 5000;

        string _connectionString;

        public override bool AllowPending => false;

        public override bool Hidden => true;

        internal DbServerLicenseTask(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// SingleOrDefault throws if more than one DbServerLicense is registered. With no license
        /// or a concurrent one, nothing is stored, and a null date from the service also stores
        /// nothing.
        /// </summary>
        private async Task GetDbServerOfflineDate()
        {
            var dbServerLicense = CitaviEngine.LicenseManager.Licenses.OfType<DbServerLicense>().SingleOrDefault();

            if(dbServerLicense == null || dbServerLicense.DbServerLicenseType == DbServerLicenseType.Concurrent)
            {
                return;
            }

            var offlineLicenseDate = await CitaviAccount.GetDbServerOfflineDateAsync(dbServerLicense.Id.ToString());

            if(offlineLicenseDate != null)
            {
                CitaviEngine.LicenseManager.StoreOfflineExpiryDate(offlineLicenseDate);
            }
        }

        protected override async Task RunAsync()
        {
            try
            {
                var connectionStringBuilder = new CitaviSqlConnectionStringBuilder(_connectionString)
                {
                    ConnectTimeout = DbServerConnectionTimout
                };

                //Check database connection
                SqlServerInfo.CheckConnection(_connectionString);
                // Any exception from the connection check counts as offline; it is not rethrown,
                // so an offline server does not fault the task.
                DbServerLicense.IsOffline = false;
            }
            catch(Exception)
            {
                DbServerLicense.IsOffline = true;
            }

            //if no offline license, only then get the current license
            if(!DbServerLicense.IsOffline)
            {
                // Old server-sourced offline expiry data is removed before a fresh license is
                // loaded.
                CitaviEngine.LicenseManager.RemoveOfflineExpiryDate(OfflineDateOrigin.DbServer);
                var license = await DbServerLicense.GetCompiledLicenseAsync(_connectionString, CancellationToken);

                // An empty license is neither registered nor used to fetch an offline date.
                if(!license.IsEmptyLicense)
                {
                    await license.EvaluateUser(_connectionString, CancellationToken);
                    CitaviEngine.LicenseManager.Licenses.AddInternal(license);
                    await GetDbServerOfflineDate();
                }
            }
        }
    }
}
