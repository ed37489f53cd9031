/*
 * Records which organization setting was imported and when, and asks the web API whether that
 * setting has a newer version. GetOrganizationSettingUpdateAsync sends Key and the stored
 * UpdatedOn and returns the server's setting. It returns null when no user is logged in, when the
 * server returns no setting, or when the request fails.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Licensing;

namespace ZenlaNia.Citavi.Settings
{
  public class OrganizationSettingImportInfo
  {
    #region Properties

    public string AccountName { get; set; }
    public bool AutoUpdate { get; set; }
    public string Key { get; set; }
    public SettingsImportExportOptions ImportOptions { get; set; }
    public string Name { get; set; }
    public DateTime UpdatedOn { get; set; }

    #endregion

    #region Methods

    public async Task<OrganizationSetting> GetOrganizationSettingUpdateAsync()
    {
      if (CitaviAccount.IsLoggedIn == false) return null;

      Telemetry.TrackTrace($"OrganizationSetting GetUpdateAsync: {AccountName}:{Name}", SeverityLevel.Verbose);

      // UpdatedOn is formatted in the invariant culture with a 24-hour clock and no time zone, for
      // example 2023-05-01 14:03:09.
      var url = UrlBuilder.Combine(UrlConstants.Authority, "api", "GetOrganizationSetting", $"?settingsKey={Key}&updatedOn={UpdatedOn.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)}");
      try
      {
        var view = await CitaviAccount.WebApiClient.GetFromCitaviApiAsync(url);
        var organizationSetting = JsonConvert.DeserializeObject<OrganizationSetting>(await view.Content.ReadAsStringAsync());

        // A response body of JSON null deserializes to null, which is taken to mean there is no
        // newer version.
        if (organizationSetting is null)
        {
          Telemetry.TrackTrace($"No update found", SeverityLevel.Verbose);
          return null;
        }

        Telemetry.TrackTrace($"Update found: {organizationSetting.UpdatedOn}", SeverityLevel.Verbose);

        return organizationSetting;
      }
      catch (Exception ex)
      {
        // HTTP and JSON failures are logged as a warning and not rethrown, so callers cannot tell
        // a failed check from an absent update.
        Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
      }
      return null;
    }

    #endregion
  }
}
