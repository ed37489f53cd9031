/*
 * Reconciles the signed-in account's licenses with the local license manager, and keeps or clears
 * the offline expiry date that comes from the account. Returned licenses are sorted into active,
 * older-version and unverified campus collections.
 */
using System.Linq;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Licensing;

namespace ZenlaNia.Citavi
{
    public class AccountLicenseTask : BackgroundTask
    {
        #region Properties

        public override bool AllowPending => false;
        public override bool Hidden => true;

        #endregion Properties

        #region Methods

        protected override async System.Threading.Tasks.Task RunAsync()
        {
            // Without a cached token, the account-based offline date is cleared before the login
            // check, so it is dropped even when the task returns early.
            if (CitaviAccount.HasCachedToken() == false)
                CitaviEngine.LicenseManager.RemoveOfflineExpiryDate(OfflineDateOrigin.Account);

            if (CitaviAccount.IsLoggedIn == false)
                return;

            // True means the finally block removes the account offline date; it is set only when
            // the call returns null or no licenses.
            var storeExpireDate = false;

            try
            {
                var result = await CitaviAccount.GetLicensesWithExpiryDateAsync();
                if (result?.Licenses?.Any() ?? false)
                {
                    // Only valid licenses of the highest major version in the returned set become
                    // active. Home licenses failing either test go to the older-version list, and
                    // Campus licenses that are neither valid nor verified are kept as unverified.
                    result.Licenses.Where(i => i.IsValid && i.GetIsHighestMajorVersion(result.Licenses)).ForEach(i => CitaviEngine.LicenseManager.Licenses.AddInternal(i));
                    result.Licenses.Where(i => (!i.IsValid || !i.GetIsHighestMajorVersion(result.Licenses)) && i.AccountLicenseType == AccountLicenseType.Home).ForEach(i => CitaviEngine.LicenseManager.OlderVersionLicenses.AddInternal(i));
                    result.Licenses.Where(i => (!i.IsValid && !i.IsVerified) && i.AccountLicenseType == AccountLicenseType.Campus).ForEach(i => CitaviEngine.LicenseManager.UnverifiedCampusLicenses.AddInternal(i));

                    // The offline expiry is stored only when at least one license is valid and a
                    // token is cached.
                    if (result.Licenses.Any(i => i.IsValid) && CitaviAccount.HasCachedToken())
                        CitaviEngine.LicenseManager.StoreOfflineExpiryDate(result.OfflineExpiry);
                }
                else
                    storeExpireDate = true;
            }
            catch (NotConnectedToCloudException nc)
            {
                // Being offline leaves any stored offline date untouched. Other exceptions
                // propagate, with the flag still false.
                storeExpireDate = false;
                Telemetry.TrackException(nc, exceptionFlow: ExceptionFlow.Expected);
            }
            finally
            {
                if (storeExpireDate)
                    CitaviEngine.LicenseManager.RemoveOfflineExpiryDate(OfflineDateOrigin.Account);
            }
        }

        #endregion Methods
    }
}
