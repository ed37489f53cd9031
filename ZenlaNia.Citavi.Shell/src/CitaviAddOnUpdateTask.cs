/*
 * Hidden, cancelable background task that collects add-on ids, asks the back-office service about
 * them, and downloads new packages into the engine's public download folder. The candidate list
 * combines public add-ons that are loaded, add-ons that previously failed to load, and ids
 * installed through the registry. A null result from the update query ends the run. Otherwise the
 * download folder is emptied and every candidate is looked up one by one; a package is downloaded
 * when the service reports a different version. Any exception ends the run and is reported to
 * telemetry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;

namespace ZenlaNia.Citavi.Shell
{
    public class CitaviAddOnUpdateTask : BackgroundTask
    {
        #region Constructors
        public CitaviAddOnUpdateTask(BackgroundTaskSettings settings, AddOnEngine addOnEngine) : base(settings)
        {
            AddOnEngine = addOnEngine;
        }
        #endregion

        #region Properties
        AddOnEngine AddOnEngine { get; set; }
        /// <summary>
        /// Hidden tasks are not shown to the user, which suits a periodic update check.
        /// </summary>
        public override bool Hidden
        {
            get => true;
        }
        public override bool IsCancelable => true;
        #endregion

        #region Methods
        protected override async Task RunAsync()
        {
            try
            {
                // Only public add-ons take part. Each version is converted to the integer form
                // that is compared against the service's AddOnInfo.Version further down.
                List<AddOnInfo> addons = AddOnEngine.AddOnsInternal.Where(a => a.AddOnType == CitaviAddOnType.Public).Select(a => new AddOnInfo { Id = a.Id.ToString(), Version = VersionConverter.ConvertVersionToInteger(a.Version) }).ToList();
                // Previously failed add-ons are already AddOnInfo entries and are added as they
                // are, so an update may replace a broken package.
                addons.AddRange(AddOnEngine.Failed); //Try to update failed Add-Ins (maybe they work now) 
                var adminAddOns = AddOnEngine.Settings.InstalledViaRegistry.Select(id => id.ToString());

                // Registry-installed ids are added only when they are absent. The comparison is
                // ordinal and case-sensitive on the string form. Added entries carry no version,
                // so they differ from any reported version unless that version equals the default
                // value.
                foreach (var adminAddOnId in adminAddOns)
                {
                    if (!addons.Any(a => string.Equals(a.Id, adminAddOnId)))
                        addons.Add(new AddOnInfo { Id = adminAddOnId });
                }

                var updates = await AddOnEngine.ServiceManager.GetUpdatesAsync(addons, CancellationToken);

                if (updates is null)
                    return;

                if (!AddOnEngine.PublicAddOnsDownloadFolder.Exists)
                    AddOnEngine.PublicAddOnsDownloadFolder.Create();

                // Every top-level file in the folder is deleted before downloading, so packages
                // from an earlier run do not remain next to the new ones.
                foreach (var file in AddOnEngine.PublicAddOnsDownloadFolder.GetFiles())
                {
                    Telemetry.TrackTrace($"Delete existing AddOn-Update-File {file.Name}");
                    File.Delete(file.FullName);
                }

                // Iterates over the collected candidates and looks up each one individually with
                // the service; the update query above only decides whether this loop runs at all.
                foreach (var update in addons)
                {
                    var addon = await AddOnEngine.ServiceManager.GetByIdAsync<AddOnInfo>(update.Id, CancellationToken);

                    if (addon is null)
                    {
                        Telemetry.TrackTrace($"AddOn not found {update.Id}");
                    }
                    else if (addon.Status == BackOfficeEntityStatus.Deleted)
                    {
                        Telemetry.TrackTrace($"Skip Update AddOn: Deleted {update.Id}");
                    }
                    else if (addon.Status == BackOfficeEntityStatus.Disabled)
                    {
                        Telemetry.TrackTrace($"Skip Update AddOn: Disabled {update.Id}");
                    }
                    else if (addon.Version == update.Version)
                    {
                        Telemetry.TrackTrace($"No Update available {update.Id}");
                    }
                    else
                    {
                        Telemetry.TrackTrace($"Download AddOn-Update {update.Id}");

                        using (var client = new WebClient())
                        {
                            // Each package is saved as "<id>.zip", so a second entry with the same
                            // id overwrites the first download.
                            await client.DownloadFileTaskAsync(new Uri(addon.DownloadLink), Path.Combine(AddOnEngine.PublicAddOnsDownloadFolder.FullName, addon.Id + ".zip"));
                        }
                    }
                }
            }
            catch (Exception ignored)
            {
                // Files already downloaded before a failure stay in the folder.
                Telemetry.TrackException(ignored, SeverityLevel.Error, ExceptionFlow.Eat);
            }
        }
        #endregion
    }
}
