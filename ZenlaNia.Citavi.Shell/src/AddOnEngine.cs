/*
 * Discovers, downloads, unpacks and loads add-ons, and keeps each one's settings dictionary.
 * InitalizeAsync must run first: it stores the AddOnsSettings that almost every other method
 * reads, unpacks pending archives, scans, and then starts the update task. ScanAsync rebuilds the
 * shared AddOnsInternal list from three sources: DLLs in the private folders, registry- and
 * store-listed folders under the public folder, and one bundled assembly. Store operations change
 * the settings lists, save them and raise AddOnChanged. Downloads land as "<id>.zip" in the
 * Downloads subfolder, and unpacking extracts each one into a folder named by the id.
 */
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Security;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class AddOnEngine
	{
		public const string AddOnFolderName = "AddOns";
		/// <summary>
		/// Version written into a Failed entry when a public add-on's manifest and entry point pass
		/// every check but LoadBinary returns null.
		/// </summary>
		const int CorruptAddOnVersion = 1;
		/// <summary>
		/// Caches for the lazy folder properties below; a null field is rebuilt from its default on
		/// the next read.
		/// </summary>
		DirectoryInfo _privateAddOnsFolder;
		DirectoryInfo _publicAddOnsFolder;
		DirectoryInfo _publicAddOnsDownloadFolder;

		#region Events

		/// <summary>
		/// Raised with the add-on id, after the settings have been saved, by activate, deactivate,
		/// install and uninstall.
		/// </summary>
		public event EventHandler<Guid> AddOnChanged;

		#endregion Events

		/// <summary>
		/// Passing null makes the main constructor fall back to the default AddOnLoader.
		/// </summary>
		public AddOnEngine() : this(null) { }


		#region Properties
		/// <summary>
		/// Cleared at the start of ScanAsync and refilled by the scan steps, so it reflects only
		/// the latest scan.
		/// </summary>
		internal List<CitaviAddOn> AddOnsInternal { get; private set; } = new List<CitaviAddOn>();
		/// <summary>
		/// ScanPublicAddOnsAsync appends an entry here for each public add-on whose entry point
		/// failed to load.
		/// </summary>
		internal List<AddOnInfo> Failed { get; } = new List<AddOnInfo>();
		public ServiceManager ServiceManager { get; } = new ServiceManager(ControllerType.Shell);
		/// <summary>
		/// AsReadOnly wraps the live list rather than copying it, so callers see later rescans
		/// through the same object.
		/// </summary>
		public ReadOnlyCollection<CitaviAddOn> AddOns { get { return AddOnsInternal.AsReadOnly(); } }
		IAddOnLoader AddOnLoader { get; set; }

		public DirectoryInfo PrivateAddOnsFolder
		{
			get
			{
				if (_privateAddOnsFolder != null)
					return _privateAddOnsFolder;
				// The default is the sibling of the startup folder: a startup path of X\bin yields
				// X\AddOns.
				_privateAddOnsFolder = new DirectoryInfo(Path.Combine(new DirectoryInfo(Application.StartupPath).Parent.FullName, AddOnFolderName));
				return _privateAddOnsFolder;
			}
			set { _privateAddOnsFolder = value; }
		}
		public DirectoryInfo PublicAddOnsFolder
		{
			get
			{
				if (_publicAddOnsFolder != null)
					return _publicAddOnsFolder;
				// The first read depends on Program.Engine and its configuration already being
				// available.
				_publicAddOnsFolder = new DirectoryInfo(Path.Combine(Program.Engine.DesktopEngineConfiguration.SettingsCacheFolderPath, AddOnFolderName));
				return _publicAddOnsFolder;
			}
			set { _publicAddOnsFolder = value; }
		}
		public DirectoryInfo PublicAddOnsDownloadFolder
		{
			get
			{
				if (_publicAddOnsDownloadFolder == null)
				{
					// Derived from PublicAddOnsFolder on the first read and cached, so assigning
					// PublicAddOnsFolder afterwards does not move it.
					_publicAddOnsDownloadFolder = new DirectoryInfo(Path.Combine(PublicAddOnsFolder.FullName, "Downloads"));
				}
				return _publicAddOnsDownloadFolder;
			}
		}
		public AddOnsSettings Settings { get; set; }
		public CitaviAddOnUpdateTask UpdateTask { get; private set; }
		#endregion

		public AddOnEngine(IAddOnLoader loader)
		{
			if (loader == null) loader = new AddOnLoader();

			AddOnLoader = loader;
		}

		#region Methods

		#region Public
		public async Task ActivateAddOnAsync(Guid id, CancellationToken cancellationToken = default)
		{
			// Remove returns false when the id was not deactivated, so nothing is saved or
			// announced in that case.
			if (Settings.Deactivated.Remove(id))
			{
				await Settings.SaveAsync(cancellationToken);
				AddOnChanged?.Invoke(this, id);
			}
		}
		/// <summary>
		/// Expects a GUID string, otherwise the constructor throws before anything is changed. It
		/// removes the id from AddOnData and InstalledViaStore in memory only, without saving, then
		/// deletes the folder recursively. Every exception goes to telemetry instead of the caller.
		/// </summary>
		void DeleteAddOn(string id)
		{
			try
			{
				var addOnId = new Guid(id);
				var folder = new DirectoryInfo(Path.Combine(PublicAddOnsFolder.FullName, id));
				Telemetry.TrackTrace("Delete addon " + folder.Name);
				Settings.AddOnData.Remove(addOnId);
				Settings.InstalledViaStore.RemoveAll((a) => a == addOnId);
				folder.Delete(true);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}
		/// <summary>
		/// Idempotent: an id that is already deactivated is neither saved nor announced again.
		/// </summary>
		public async Task DeactivateAddOnAsync(Guid id, CancellationToken cancellationToken = default)
		{
			if (Settings.Deactivated.Contains(id))
				return;
			Settings.Deactivated.Add(id);
			await Settings.SaveAsync(cancellationToken);
			AddOnChanged?.Invoke(this, id);
		}
		/// <summary>
		/// new Guid throws FormatException on a malformed id string.
		/// </summary>
		public Task<bool> DownloadAsync(string id, bool isInstallation = false)
		{
			return DownloadAsync(new Guid(id), isInstallation);
		}
		/// <summary>
		/// Returns false only when the back office knows no such add-on. Network and file errors
		/// propagate to the caller. The archive is only saved, not unpacked.
		/// </summary>
		public async Task<bool> DownloadAsync(Guid id, bool isInstallation = false)
		{
			if (!PublicAddOnsDownloadFolder.Exists)
				PublicAddOnsDownloadFolder.Create();

			var addon = await ServiceManager.GetAsync<AddOnInfo>("GetById", CancellationToken.None, $"id={id}&isInstallation={isInstallation}", false);

			if (addon == null)
			{
				Telemetry.TrackTrace($"AddOn not found {id}", SeverityLevel.Error);
				return false;
			}

			Telemetry.TrackTrace($"Download AddOn {id}");
			using (var client = new System.Net.WebClient())
			{
				// The file name comes from the Id returned by the service, not from the id
				// argument. UnpackDownloadedAddOn later looks for "<id>.zip".
				var addonArchivPath = Path.Combine(PublicAddOnsDownloadFolder.FullName, addon.Id + ".zip");

				await client.DownloadFileTaskAsync(new Uri(addon.DownloadLink), addonArchivPath);

				Telemetry.TrackTrace($"Download AddOn {id} success");

				return true;
			}
		}
		public Task<bool> DownloadAndUnpackAsync(string id)
		{
			return DownloadAndUnpackAsync(new Guid(id));
		}
		/// <summary>
		/// Returns false if the download fails. Otherwise it returns the unpack result, which is
		/// also false when the archive is missing or cannot be extracted.
		/// </summary>
		public async Task<bool> DownloadAndUnpackAsync(Guid id)
		{
			var ok = await DownloadAsync(id);
			if (!ok) return false;

			return UnpackDownloadedAddOn(id);
		}
		/// <summary>
		/// Order matters: Settings must be set before anything reads it, and pending archives are
		/// unpacked before the scan so new versions get loaded. Any exception is logged as critical
		/// and swallowed, which also means the update task is not started.
		/// </summary>
		public async Task InitalizeAsync(AddOnsSettings settings)
		{
			try
			{
				Settings = settings;
				UnpackDownloadedAddOns();
				await ScanAsync();
				RunUpdateTask();
			}
			catch (Exception ignored)
			{
				Telemetry.TrackException(ignored, SeverityLevel.Critical);
			}
		}
		public Task<bool> InstallAsync(string id, CancellationToken cancellationToken = default)
		{
			return InstallAsync(new Guid(id), cancellationToken);
		}
		/// <summary>
		/// Downloads with isInstallation set but does not unpack; the archive waits in Downloads
		/// for UnpackDownloadedAddOns. The id is recorded as store-installed with an empty settings
		/// dictionary, then saved and announced.
		/// </summary>
		public async Task<bool> InstallAsync(Guid id, CancellationToken cancellationToken = default)
		{
			var ok = await DownloadAsync(id, true);
			if (!ok) return false;

			if (!Settings.InstalledViaStore.Contains(id))
				Settings.InstalledViaStore.Add(id);

			if (!Settings.AddOnData.ContainsKey(id))
				Settings.AddOnData[id] = new Dictionary<string, string>();

			await Settings.SaveAsync(cancellationToken);
			AddOnChanged?.Invoke(this, id);
			return true;
		}
		public void RunUpdateTask()
		{
			// Replaces UpdateTask with a new instance on every call.
			UpdateTask = new CitaviAddOnUpdateTask(null, this);
			UpdateTask.Start();
		}
		/// <summary>
		/// The order sets precedence: the public scan skips ids already in the list and so does
		/// ExportToZip, which means a private DLL wins over a store or registry copy with the same
		/// Id.
		/// </summary>
		public async Task ScanAsync()
		{
			AddOnsInternal.Clear();
			ScanPrivateAddOns();
			await ScanPublicAddOnsAsync();
			ScanBundledAddOns();
		}

		internal void ScanPrivateAddOns()
		{
			Telemetry.TrackTrace(
				"AddOnEngine.Scan (Private): Starting",
				SeverityLevel.Information,
				("Description", "Starting to scan for add-ons."));

			// Scan AddOns folder (new location)
			DirectoryInfo privateAddOnsFolder = PrivateAddOnsFolder;

			// Scan Reference AddOns folder (legacy location)
			DirectoryInfo referenceAddOnsFolder = new DirectoryInfo(Path.Combine(Application.StartupPath, AddOnFolderName));

			// Collect files from both locations
			List<FileInfo> dllFiles = new List<FileInfo>();

			if (privateAddOnsFolder.Exists)
			{
				// Files from the new location are added first, so after the replacement below, a
				// legacy-folder DLL with the same add-on Id ends up in the list.
				dllFiles.AddRange(privateAddOnsFolder.GetFiles("*.dll"));
			}

			// Only add reference folder if it's different from private folder
			if (referenceAddOnsFolder.Exists && referenceAddOnsFolder.FullName != privateAddOnsFolder.FullName)
			{
				dllFiles.AddRange(referenceAddOnsFolder.GetFiles("*.dll"));
			}

			if (dllFiles.Count == 0)
			{
				Telemetry.TrackTrace(
					"AddOnEngine.Scan: Exiting without scan",
					SeverityLevel.Information,
					("Description", "No add-on DLLs found in either location"),
					("LegacyFolder", privateAddOnsFolder.FullName));
				return;
			}

			foreach (FileInfo item in dllFiles)
			{
				try
				{
					// A null result means the DLL holds no add-on, and the file is skipped without
					// logging.
					CitaviAddOn addon = AddOnLoader.LoadBinary(item.FullName);
					if (addon == null) continue;

					addon.AddOnType = CitaviAddOnType.Private;

					// A later file with an Id already in the list replaces the earlier entry.
					var existingAddOn = AddOnsInternal.Where(a => a.Id == addon.Id).FirstOrDefault();
					if (existingAddOn != null)
					{
						AddOnsInternal.Remove(existingAddOn);
					}

					// addon.Settings refers to the same dictionary object stored in AddOnData, so
					// the add-on's changes are held in Settings.
					if (!Settings.AddOnData.ContainsKey(addon.Id))
					{
						Settings.AddOnData[addon.Id] = new Dictionary<string, string>();
					}
					addon.Settings = Settings.AddOnData[addon.Id];

					AddOnsInternal.Add(addon);
				}
				catch (Exception ex)
				{
					// Log to file for debugging
					string logPath = Path.Combine(
						System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
						"ZenlaNia Software", "Citavi 7", "AddOnLoadErrors.log");
					// An exception thrown while writing this log is not caught here and ends the
					// whole scan.
					Directory.CreateDirectory(Path.GetDirectoryName(logPath));
					File.AppendAllText(logPath,
						$"\n[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] ScanPrivateAddOns failed for {item.Name}\n" +
						$"Exception Type: {ex.GetType().FullName}\n" +
						$"Message: {ex.Message}\n" +
						$"Stack Trace: {ex.StackTrace}\n");

					// For a type-load failure, each loader exception is appended as its own line;
					// the null-conditionals handle null entries in that array.
					if (ex is System.Reflection.ReflectionTypeLoadException rtle)
					{
						File.AppendAllText(logPath, "LoaderExceptions:\n");
						foreach (var loaderEx in rtle.LoaderExceptions)
							File.AppendAllText(logPath, $"  - {loaderEx?.GetType().FullName}: {loaderEx?.Message}\n");
					}

					Telemetry.TrackException(ex);
				}
			}
		}
		public async Task ScanPublicAddOnsAsync()
		{
			Telemetry.TrackTrace(
				"AddOnEngine.Scan (Store): Starting",
				SeverityLevel.Information,
				("Description", "Starting to scan for add-ons."));

			if (!PublicAddOnsFolder.Exists)
			{
				PublicAddOnsFolder.Create();
			}

			// Bestehende AddOntings im Ordner "AddOns"
			var folders = PublicAddOnsFolder.GetDirectories().Select(dir => dir.Name);

			// Alle AddOn-Ids prüfen
			var allAddOns = Settings.InstalledViaRegistry.Select(id => id.ToString());
			// Guid.ToString yields lowercase hyphenated text, and the Contains checks compare
			// strings exactly, so folder names must match that form.
			if (!AdminSettings.DisableAddOnStore)
			{
				allAddOns = allAddOns.Concat(Settings.InstalledViaStore.Select(id => id.ToString()));
			}
			// Both queries are deferred and are re-evaluated each time they are enumerated.
			var missingAddons = allAddOns.Where(addon => !folders.Contains(addon));	// AusstehendeAddOns
			var deleteFolders = folders.Where(folder => !allAddOns.Contains(folder));   // Auszuschließende AddOns

			//missing addons
			foreach (var addOnId in missingAddons)
			{
				if (!folders.Contains(addOnId))
				{
					try
					{
						await DownloadAsync(addOnId);
						UnpackDownloadedAddOn(addOnId);
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex);
					}
				}
			}

			// delete addon folders
			// do this before loading addons, needed for version update 
			foreach (var folderPath in deleteFolders.Distinct().ToList())
			{
				// Only Name is used, so building this from a bare folder name is enough.
				var folder = new DirectoryInfo(folderPath);

				// Non-GUID folders, such as the Downloads subfolder inside this folder, are never
				// deleted. Deactivated add-ons keep their folders even when they are no longer
				// listed.
				if (!Guid.TryParse(folder.Name, out var addOnId))
				{
					continue;
				}
				else if (Settings.Deactivated.Contains(addOnId))
				{
					continue;
				}

				// This is how UninstallAsync takes effect: the uninstalled id is no longer listed,
				// so its folder is deleted on the next scan. The settings changes made here are
				// not saved.
				DeleteAddOn(folder.Name);

			}

			// load addon folders
			foreach (var addonId in allAddOns)
			{
				// The parse cannot fail because every entry came from Guid.ToString. An id listed
				// both by the registry and by the store is visited twice, and the existing-entry
				// check below drops the second visit.
				if (Settings.Deactivated.Contains(new Guid(addonId)))
				{
					Telemetry.TrackTrace("Skip AddOn, Deactivated via User: " + addonId);
					continue;
				}

				var folder = Path.Combine(PublicAddOnsFolder.FullName, addonId);
				if (!Directory.Exists(folder))
				{
					// A folder can be missing when the download or unpack above failed.
					continue;
				}

				try
				{
					var manifestFilePath = Path.Combine(folder, "manifest.json");
					if (!File.Exists(manifestFilePath))
					{
						Telemetry.TrackTrace("Skip Addon: " + addonId + ": " + manifestFilePath + " not exists");
						continue;
					}

					Telemetry.TrackTrace("Load AddOn-Manifiest: " + manifestFilePath);
					var manifestJson = File.ReadAllText(manifestFilePath);

					var manifest = JsonConvert.DeserializeObject<AddOnManifest>(manifestJson);
					var mainAssemblyPath = Path.Combine(folder, manifest.EntryPoint);

					// Skips the add-on when the running version is lower than the manifest's
					// minimum.
					if (Environment.InformationalVersion < manifest.CitaviMinVersion)
					{
						Telemetry.TrackTrace($"Skip Addon: {nameof(manifest.CitaviMinVersion)}: {manifest.CitaviMinVersion}");
						continue;
					}
					if (!File.Exists(mainAssemblyPath))
					{
						Telemetry.TrackTrace("Skip Addon: EntryPoint not found: " + manifest.EntryPoint);
						continue;
					}

					if (!SecurityUtility.ValidateGARRETRAFileCertifcate(mainAssemblyPath))
					{
						Telemetry.TrackTrace("Failed loading " + manifest.Name + " from AppData. ValidateGARRETRAFileCertifcate failed");
						continue;
					}

					try
					{
						var status = await ServiceManager.GetAsync<BackOfficeEntityStatus>("GetStatus", CancellationToken.None, $"id={manifest.Id}", true);
						// Only Enabled and NotCertified allow loading. If the status request
						// throws, the message is traced and loading continues.
						if (status != BackOfficeEntityStatus.Enabled && status != BackOfficeEntityStatus.NotCertified)
						{
							Telemetry.TrackTrace($"Skip Addon {addonId}: {status}");
							continue;
						}
					}
					catch (Exception ignored)
					{
						Telemetry.TrackTrace(ignored.Message);
					}

					var addon = AddOnLoader.LoadBinary(mainAssemblyPath);
					if (addon == null)
					{
						Telemetry.TrackTrace("Failed loading " + manifest.Name + " from AppData. Check for Updates.");
						Failed.Add(new AddOnInfo
						{
							Id = manifest.Id.ToString(),
							Version = AddOnEngine.CorruptAddOnVersion
						});
						continue;
					}

					// The manifest overrides the Name, Id and Version reported by the assembly, so
					// the duplicate check and AddOnData use the manifest's Id.
					addon.AddOnType = CitaviAddOnType.Public;
					addon.Name = manifest.Name;
					addon.Id = manifest.Id;
					addon.Version = manifest.Version;

					if (!Settings.AddOnData.ContainsKey(addon.Id))
					{
						Settings.AddOnData[addon.Id] = new Dictionary<string, string>();
					}
					addon.Settings = Settings.AddOnData[addon.Id];

					var existing = AddOnsInternal.Where(a => a.Id == addon.Id).FirstOrDefault();
					if (existing != null)
					{
						Telemetry.TrackTrace("Skip loading " + addon.Name + " from AppData. Already loaded from Program-Folder");
						continue;
					}

					AddOnsInternal.Add(addon);

					Telemetry.TrackTrace("AddOn loaded: " + addon.Name);
				}
				catch (Exception ex)
				{
					// Log to file for debugging
					string logPath = Path.Combine(
						System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData),
						"ZenlaNia Software", "Citavi 7", "AddOnLoadErrors.log");
					Directory.CreateDirectory(Path.GetDirectoryName(logPath));
					File.AppendAllText(logPath,
						$"\n[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] ScanPublicAddOnsAsync failed for {folder}\n" +
						$"Exception Type: {ex.GetType().FullName}\n" +
						$"Message: {ex.Message}\n" +
						$"Stack Trace: {ex.StackTrace}\n");

					if (ex is System.Reflection.ReflectionTypeLoadException rtle)
					{
						File.AppendAllText(logPath, "LoaderExceptions:\n");
						foreach (var loaderEx in rtle.LoaderExceptions)
							File.AppendAllText(logPath, $"  - {loaderEx?.GetType().FullName}: {loaderEx?.Message}\n");
					}

					// Failures here are reported as critical, whereas private-scan failures use
					// the default severity.
					Telemetry.TrackException(ex, SeverityLevel.Critical);
				}
			}
		}

		public void ScanBundledAddOns()
		{
			AddExportToZip();
		}

		public void AddExportToZip()
		{
			// The add-on is its own assembly in the AddOns folder (it references this program); ScanPrivateAddOns may have loaded it already.
			var path = Path.Combine(PrivateAddOnsFolder.FullName, "ZenlaNia.Citavi.Shell.AddOns.ExportToZip.dll");
			var addon = File.Exists(path) ? AddOnLoader.LoadBinary(path) : null;
			// Skipped when the file is absent, holds no add-on, or its Id is already listed,
			// typically because ScanPrivateAddOns loaded the same DLL. Unlike the other scans,
			// this does not set AddOnType.
			if (addon == null || AddOnsInternal.Any(a => a.Id == addon.Id)) return;
			AddOnsInternal.Add(addon);

			if (!Settings.AddOnData.ContainsKey(addon.Id))
				Settings.AddOnData[addon.Id] = new Dictionary<string, string>();

			addon.Settings = Settings.AddOnData[addon.Id];
		}
		/// <summary>
		/// Install all downloaded addons
		/// </summary>
		public bool UnpackDownloadedAddOns()
		{
			// Returns true when there are no archives, and false if any archive fails. Every
			// archive is still attempted. A zip whose name is not a GUID makes new Guid throw out
			// of the loop.
			if (!PublicAddOnsDownloadFolder.Exists)
				return false;

			var result = true;

			foreach (var item in PublicAddOnsDownloadFolder.GetFiles("*.zip"))
			{
				var id = Path.GetFileNameWithoutExtension(item.Name);

				if (!UnpackDownloadedAddOn(id))
				{
					result = false;
				}
			}

			return result;
		}
		/// <summary>
		/// Install Addon by id
		/// </summary>
		public bool UnpackDownloadedAddOn(string id)
		{
			return UnpackDownloadedAddOn(new Guid(id));
		}

		/// <summary>
		/// Returns false when no archive exists for the id. After a successful unpack the archive
		/// is deleted, and a failed delete is only logged, so the result is still true.
		/// </summary>
		public bool UnpackDownloadedAddOn(Guid id)
		{
			if (id == Guid.Empty) throw new NotSupportedException("id must not be empty");

			var archivPath = Path.Combine(PublicAddOnsDownloadFolder.FullName, id.ToString() + ".zip");
			if (!File.Exists(archivPath))
				return false;

			Telemetry.TrackTrace("Install AddOn " + archivPath);

			if (Unpack(archivPath))
			{
				Telemetry.TrackTrace("Install AddOn " + archivPath + " Success");
				try
				{
					File.Delete(archivPath);
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Critical);
				}

				return true;
			}

			return false;
		}

		bool Unpack(string archivPath)
		{
			// For example, Downloads\<id>.zip extracts into <PublicAddOnsFolder>\<id>.
			var targetFolder = Path.Combine(PublicAddOnsFolder.FullName, Path.GetFileNameWithoutExtension(archivPath));
			return Unpack(archivPath, targetFolder);
		}
		public bool Unpack(string archivPath, string targetFolder)
		{
			try
			{
				Telemetry.TrackTrace("Install AddOn " + archivPath);
				// An existing folder is removed first because ExtractToDirectory throws when a
				// target file already exists.
				if (Directory.Exists(targetFolder))
				{
					// Setze alle Dateien auf NonReadonly
					foreach (var dateiname in Directory.GetFiles(targetFolder, "*.*", SearchOption.AllDirectories).ToList())
					{
						// The read-only flag is cleared before each delete, since deleting a
						// read-only file throws.
						new FileInfo(dateiname) { IsReadOnly = false };
						File.Delete(dateiname);
					}
					Directory.Delete(targetFolder, true);
				}
				ZipFile.ExtractToDirectory(archivPath, targetFolder);
				return true;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
				try
				{
					// The archive is deleted after a failure so it is not retried at the next
					// start, and the target folder may be left partly deleted or extracted.
					File.Delete(archivPath);
				}
				catch (Exception ex2)
				{
					Telemetry.TrackException(ex2);
				}
			}
			return false;
		}

		public Task<bool> UninstallAsync(string id, CancellationToken cancellationToken = default)
		{
			return UninstallAsync(new Guid(id), cancellationToken);
		}
		/// <summary>
		/// Admin add-ons from the registry cannot be removed. The folder is not deleted here; the
		/// next ScanPublicAddOnsAsync deletes it, because the id is also taken out of Deactivated.
		/// </summary>
		public async Task<bool> UninstallAsync(Guid id, CancellationToken cancellationToken = default)
		{
			if (id == Guid.Empty) throw new NotSupportedException("id must not be empty");
			if (Settings.InstalledViaRegistry.Contains(id)) throw new NotSupportedException($"Cannot remove Admin-AddOn: {id}");

			Settings.InstalledViaStore.Remove(id);
			Settings.AddOnData.Remove(id);
			Settings.Deactivated.Remove(id);

			await Settings.SaveAsync(cancellationToken);

			AddOnChanged?.Invoke(this, id);

			return true;
		}

		#endregion Public
		#endregion Methods
	}
}
