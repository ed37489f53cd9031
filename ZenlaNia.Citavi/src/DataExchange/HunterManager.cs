/*
 * Keeps a local folder of hunter files in sync with a back-office service, downloading changed
 * files and deleting files marked as deleted. RunUpdateCheckAsync runs at most once per process
 * and only for a desktop engine with the network available. It requests updates newer than the
 * stored record version and processes them concurrently through UpdateHunter, which raises that
 * stored version. Exceptions are sent to telemetry and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Net;

namespace ZenlaNia.Citavi.DataExchange
{
	public static class HunterManager
	{
		#region Methods

		private static bool _checked;

		public static async Task RunUpdateCheckAsync(CitaviEngine engine, CancellationToken cancellationToken)
		{
			if (_checked || !NetworkInformation.IsNetworkAvailable)
				return;

			// The flag is set before the try block, so a failed or non-desktop check is not
			// repeated in this process.
			_checked = true;

			try
			{
				if (engine.EngineType != CitaviEngineType.Desktop)
					return;

				var serviceManager = new ServiceManager(ControllerType.Hunter);
				var query = new HunterInfoQuery() { RecordVersion = engine.Settings.DataExchange.LastHunterUpdateCheckRecordVersion };
				var hunterFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"ZenlaNia Software\Citavi Picker\Hunters\");

				// A missing or empty folder resets the version to 0 so that every file is
				// requested again.
				if (!Directory.Exists(hunterFolder) || Directory.GetFiles(hunterFolder).Count() == 0)
				{
					query.RecordVersion = 0;
					Directory.CreateDirectory(hunterFolder);
				}

				var result = await serviceManager.GetAsync<IEnumerable<HunterInfo>>("getUpdates", cancellationToken, query);

				if (result == null)
					return;

				await Task.WhenAll(result.Select((update) => UpdateHunter(update, engine, hunterFolder)));
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		private static async Task UpdateHunter(HunterInfo item, CitaviEngine engine, string hunterFolder)
		{
			var baseFolder = Path.GetFullPath(hunterFolder);
			if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
				baseFolder += Path.DirectorySeparatorChar;

			var itempath = Path.GetFullPath(Path.Combine(hunterFolder, item.FileName));

			// Skips names that resolve outside the folder or to the folder itself, such as
			// "..\x.js".
			if (itempath.Length <= baseFolder.Length || !itempath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
				return;

			if (item.Status == BackOfficeEntityStatus.Deleted)
			{
				Telemetry.TrackTrace("Delete Hunter", SeverityLevel.Verbose, ("FileName", item.FileName));

				var deleteFile = new DeleteFileTask(item.FileName);
				// The delete task is started but not awaited.
				deleteFile.Start();
			}
			else
			{
				Telemetry.TrackTrace("Update Hunter", SeverityLevel.Verbose, ("FileName", item.FileName));

				var url = item.Url + "/" + item.FileName;

				using (var http = new HttpClient())
				{
					http.DefaultRequestHeaders.ExpectContinue = false;
					File.WriteAllBytes(itempath, await http.GetByteArrayAsync(url));
				}
			}

			// The stored version is only ever raised, so updates 5, 7 and 6 leave it at 7 whatever
			// order they finish in.
			if (engine.Settings.DataExchange.LastHunterUpdateCheckRecordVersion < item.RecordVersion)
			{
				engine.Settings.DataExchange.LastHunterUpdateCheckRecordVersion = item.RecordVersion;
			}
		} 
		#endregion
	}
}
