/*
 * Finds, downloads, verifies and launches a setup update. CheckForUpdateAsync asks the back-office
 * service for setup entries on a channel and keeps the newest entry that is newer than the running
 * version without raising its major number; the constructor takes a given entry instead. Download
 * streams that entry into the update folder and reports progress through the static
 * OnDownloadProgress event; Install starts the file. ValidateExistingUpdateFile gates each step,
 * and State tracks the lifecycle.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Principal;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.Shell
{
    public class UpdateInfo
    {
        #region Fields
        /// <summary>
        /// Set by DownloadProgress when nobody subscribes. The copy loop checks it before each
        /// write, and Download's outer catch returns quietly when it is set. Download clears it on
        /// each start.
        /// </summary>
        private bool _cancelDownload = false;
        /// <summary>
        /// Set by SuspendEvents; cleared by ResumeEvents or a new Download. While it is set,
        /// progress reports are dropped but the download goes on.
        /// </summary>
        private bool _eventsSuspended = false;

        /// <summary>
        /// The entry chosen as the update. InfoURL, Name, Size, UpdateType, MD5Check and Download
        /// all read it, so the constructor or CheckForUpdateAsync must set it first.
        /// </summary>
        private CitaviSetupInfo _availableUpdate;
        private CitaviSetupInfo _availableUpgrade;
        private string _displayVersion;
        private string _updateFilePath;
        #endregion

        internal UpdateInfo()
        {
        }


        internal UpdateInfo(CitaviSetupInfo citaviSetup)
        {
            _availableUpdate = citaviSetup;
            // Version must be set before ValidateExistingUpdateFile runs, because that check
            // compares the file's version with it. An already verified file makes the state
            // Downloaded rather than Available.
            Version = VersionConverter.ConvertIntegerToVersion(_availableUpdate.Version);

            if (ValidateExistingUpdateFile())
                State = UpdateInfoState.Downloaded;
            else
                State = UpdateInfoState.Available;
        }

        #region Properties
        internal CitaviSetupInfo AvailableUpgrade
        {
            get { return _availableUpgrade; }
        }

        public string DisplayVersion
        {
            get
            {
                if (string.IsNullOrEmpty(_displayVersion))
                {
                    _displayVersion = Version.Major + "." + Version.Minor;

                    if (Version.Revision > 0)
                    {
                        _displayVersion += "." + Version.Build + "." + Version.Revision;
                    }
                    else if (Version.Build > 0)
                    {
                        _displayVersion += "." + Version.Build;
                    }
                }

                return _displayVersion;
            }
        }

        public string InfoURL
        {
            get { return _availableUpdate.InfoUrl; }
        }

        private string MD5Check
        {
            get { return _availableUpdate.HashCode; }
        }

        public string Name
        {
            get { return _availableUpdate.Name; }
        }

        public bool ShowUpdateInstallationCloseInfo { get; set; }
        public long Size => _availableUpdate.Size;
        public UpdateInfoState State { get; set; }
        public BuildType UpdateType { get => _availableUpdate.SetupType; }
        private string UpdateFilePath
        {
            get
            {
                // Built once from the configured update folder with a fixed file name, so each
                // download replaces the previous file.
                if (string.IsNullOrEmpty(_updateFilePath))
                    _updateFilePath = Path.Combine(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitaviUpdate), "Citavi7Setup.exe");

                return _updateFilePath;
            }
        }

        public System.Version Version { get; private set; }

        public string VersionString
        {
            get
            {
                var majorString = Version.Major.ToString();
                if (Version.Minor < 10) majorString += "0" + Version.Minor;
                else majorString += Version.Minor.ToString();
                if (Version.Build < 10) majorString += "0" + Version.Build;
                else majorString += Version.Build.ToString();
                if (Version.Revision < 10) majorString += "0" + Version.Revision;
                else majorString += Version.Revision.ToString();
                return majorString;
            }
            set
            {
                // Reverses the getter for a one-digit major: "6150205" reads as 6, 15, 2, 5. Input
                // shorter than seven characters throws ArgumentOutOfRangeException, and non-digits
                // throw FormatException.
                short major = Convert.ToInt16(value.Substring(0, 1));
                short minor = Convert.ToInt16(value.Substring(1, 2));
                short build = Convert.ToInt16(value.Substring(3, 2));
                short revision = Convert.ToInt16(value.Substring(5, 2));

                Version = new System.Version(major, minor, build, revision);
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Static, so all instances share one subscriber list. Download reports -1 after a failure
        /// that is not a cancel, and 100 after a verified file, then removes every handler.
        /// </summary>
        public static event EventHandler<UpdateDownloadProgress> OnDownloadProgress;

        private void DownloadProgress(int percent)
        {
            // With subscribers, this raises the event unless events are suspended; with none, it
            // requests a cancel. Traced: a Download with no subscribers writes its first chunk,
            // sets _cancelDownload here, and stops before writing the second.
            if (!_eventsSuspended && OnDownloadProgress != null)
                OnDownloadProgress(this, new UpdateDownloadProgress { Percent = percent, State = State });
            else if (OnDownloadProgress == null)
            {
                // if there are no Event-Subscriber - stop download
                // This may happen while an automatic update download
                _cancelDownload = true;
            }
        }

        #endregion

        #region Methods
        public Task CheckForUpdateAsync() => CheckForUpdateAsync(Program.Engine.Settings.General.UpdateChannel);
        public async Task CheckForUpdateAsync(BuildType? updateChannel = null)
        {
            try
            {
                // Set first, so every early return leaves NotAvailable.
                State = UpdateInfoState.NotAvailable;

                if (updateChannel == null)
                    updateChannel = Program.Engine.Settings.General.UpdateChannel;

                var s = new ServiceManager(ControllerType.CitaviSetup);
                // GetValueOrDefault falls back to the running build type only when the configured
                // channel is null too.
                var allAvailableUpdates = await s.GetAsync<System.Collections.Generic.IEnumerable<CitaviSetupInfo>>("Get", System.Threading.CancellationToken.None,
                        new CitaviSetupInfoQuery
                        {
                            SetupType = updateChannel.GetValueOrDefault(ZenlaNia.Environment.Build),
                        });

                if (allAvailableUpdates == null) return;

                foreach (var item in allAvailableUpdates)
                {
                    Telemetry.TrackTrace("Update avaliable", properties: ("item", item));
                }

                // Keeps entries whose numeric setup type is at least the channel's.
                var availableUpdates = allAvailableUpdates.Where(item => item.SetupTypeInt >= (int)(updateChannel ?? ZenlaNia.Environment.Build));

                if (availableUpdates.Count() == 0) return;

                // get max available version
                var orderedUpdates = availableUpdates.OrderByDescending(item => item.Version);
                // Walks the entries newest first. Entries with a higher major go to
                // _availableUpgrade and the walk continues. The first remaining entry newer than
                // the running version becomes the update and ends the walk. If none qualifies,
                // State stays NotAvailable.
                foreach (var update in orderedUpdates)
                {
                    var versionInfo = VersionConverter.ConvertIntegerToVersion(update.Version);

                    if (versionInfo.Major > Environment.DisplayVersionMajor)
                    {
                        // Each later match overwrites this, so the walk ends with the lowest
                        // version among such entries.
                        _availableUpgrade = update;
                    }
                    else if (versionInfo > Environment.InformationalVersion)
                    {
                        _availableUpdate = update;

                        Version = VersionConverter.ConvertIntegerToVersion(_availableUpdate.Version);

                        // Downloaded if a verified file for this version is already on disk,
                        // otherwise Available; the loop stops in both cases.
                        if (ValidateExistingUpdateFile())
                        {
                            State = UpdateInfoState.Downloaded;
                            break;
                        }
                        else
                            State = UpdateInfoState.Available;

                        break;
                    }
                }
            }
            catch (Exception ignored)
            {
                // Any exception ends as NotAvailable and is only logged.
                State = UpdateInfoState.NotAvailable;
                Telemetry.TrackException(ignored);
            }
        }

        public void Download()
        {
            try
            {
                // Returns early when the entry has no id, while a download is running, or when a
                // verified file already exists.
                if (string.IsNullOrEmpty(_availableUpdate.Id))
                    return;

                if (this.State == UpdateInfoState.Downloading)
                    return;

                if (ValidateExistingUpdateFile())
                    return;

                if (!Directory.Exists(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitaviUpdate)))
                    Directory.CreateDirectory(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.CitaviUpdate));

                _cancelDownload = false;
                _eventsSuspended = false;

                // Set before any I/O, so further calls return at the Downloading guard until this
                // run finishes or fails.
                this.State = UpdateInfoState.Downloading;
                long bytesDownloaded = 0;
                try
                {
                    // A failed delete is only logged; FileMode.Create below overwrites the file
                    // anyway.
                    if (File.Exists(UpdateFilePath))
                        File.Delete(UpdateFilePath);
                }
                catch (Exception ignored)
                {
                    Telemetry.TrackException(ignored);
                }

                // Defaults to the back-office endpoint built from the BackOfficeUrl app setting;
                // the entry's own DownloadUrl takes precedence.
                var remoteFile = $"{ConfigurationManager.AppSettings["BackOfficeUrl"]}/api/CitaviSetup/GetById?Id={_availableUpdate.Id}&msi=false";
                if (!string.IsNullOrEmpty(_availableUpdate.DownloadUrl))
                {
                    remoteFile = _availableUpdate.DownloadUrl;
                }

                Telemetry.TrackTrace("Download Update from", properties: ("url", remoteFile));

                using (var webClient = new System.Net.WebClient())
                {
                    using (System.IO.Stream downloadStream = webClient.OpenRead(remoteFile))
                    {
                        using (System.IO.Stream fileStream = new System.IO.FileStream(UpdateFilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                        {
                            int bytesRead = 0;
                            byte[] buffer = new byte[4096];
                            // Copies in 4096-byte chunks. The cancel flag is checked before each
                            // write; on cancel, State goes back to Available and the method
                            // returns without validation or a final report.
                            while ((bytesRead = downloadStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                if (_cancelDownload)
                                {
                                    State = UpdateInfoState.Available;
                                    return;
                                }

                                fileStream.Write(buffer, 0, bytesRead);
                                bytesDownloaded += bytesRead;
                                // The raw percentage p goes through ln(p) × 21.71, clamped to
                                // 0–100: 1% gives 0, 10% gives 49, 50% gives 84 and 100% gives 99.
                                // Below 1% the log is negative and clamps to 0.
                                double percentVal = (Convert.ToDouble(bytesDownloaded) / Convert.ToDouble(Size) * 100);
                                percentVal = Math.Max(0, Math.Min(100, Math.Log(percentVal) * 21.71));
                                DownloadProgress((int)percentVal);
                            }
                        }
                    }
                }

                // A file that fails the version, hash or signature check throws here, and the
                // outer catch turns that into State None and a -1 report.
                if (!ValidateExistingUpdateFile())
                    throw new InvalidDataException("The downloaded update file does not match the expected setup.");

                this.State = UpdateInfoState.Downloaded;
                // State is set first so the 100 report already carries Downloaded.
                DownloadProgress(100);


                //// Remove all event subscriber

                if (OnDownloadProgress != null)
                {
                    foreach (var d in OnDownloadProgress.GetInvocationList())
                    {
                        OnDownloadProgress -= (EventHandler<UpdateDownloadProgress>)d;
                    }
                }

                // Allow read for everyone
                try
                {
                    // The world SID is translated to its local account name rather than written as
                    // a literal. The rule grants read, execute and delete, and a failure is only
                    // logged.
                    var everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                    var everyoneAccount = everyone.Translate(typeof(NTAccount)) as NTAccount;
                    var name = everyoneAccount.ToString();
                    var fileSecurity = System.IO.File.GetAccessControl(UpdateFilePath);
                    fileSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(name,
                          System.Security.AccessControl.FileSystemRights.Delete
                        | System.Security.AccessControl.FileSystemRights.ExecuteFile
                        | System.Security.AccessControl.FileSystemRights.ReadAttributes
                        | System.Security.AccessControl.FileSystemRights.ReadData
                        | System.Security.AccessControl.FileSystemRights.ReadExtendedAttributes
                        | System.Security.AccessControl.FileSystemRights.ReadPermissions,
                        System.Security.AccessControl.AccessControlType.Allow));
                    System.IO.File.SetAccessControl(UpdateFilePath, fileSecurity);
                }
                catch (Exception ignored)
                {
                    Telemetry.TrackException(ignored);
                }
            }
            catch (Exception ex)
            {
                // User Cancel
                if (_cancelDownload)
                    return;

                // Reached only for failures other than a cancel; sets None and sends a -1 report.
                this.State = UpdateInfoState.None;
                DownloadProgress(-1);
                Telemetry.TrackException(ex);
            }
        }

        public void Install()
        {
            try
            {
                // The file is checked again right before it is started, so a file changed since
                // download is not run.
                if (!ValidateExistingUpdateFile())
                {
                    Telemetry.TrackTrace("Update file validation failed", properties: ("path", UpdateFilePath));
                    return;
                }

                ProcessStartInfo startInfo = new ProcessStartInfo(UpdateFilePath);
                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, severityLevel: SeverityLevel.Critical);
            }
        }

        public void ResumeEvents()
        {
            _eventsSuspended = false;
        }

        public void ShowInfo()
        {
            // Does nothing without an info URL; an invalid URI or a failed start is only logged.
            if (string.IsNullOrEmpty(InfoURL))
                return;

            try
            {
                var uri = new Uri(InfoURL);
                Process.Start(uri.AddReferrers().ToString(UriFormatStyle.PathAndQuery));
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        public void SuspendEvents()
        {
            _eventsSuspended = true;
        }

        private bool ValidateExistingUpdateFile()
        {
            try
            {
                // Checks run in order and the first failure returns false: existence, file
                // version, hash, then the signer certificate and its chain.
                if (!File.Exists(UpdateFilePath))
                    return false;

                var versionInfo = FileVersionInfo.GetVersionInfo(UpdateFilePath);
                if (versionInfo.FileVersion != Version.ToString())
                    return false;

                if (!MatchesHashCode(UpdateFilePath))
                    return false;

                // CreateFromSignedFile throws for an unsigned file, and the catch below turns that
                // into false.
                var certificate = System.Security.Cryptography.X509Certificates.X509Certificate.CreateFromSignedFile(UpdateFilePath);
                if (certificate == null)
                    return false;

                var chain = new System.Security.Cryptography.X509Certificates.X509Chain();
                // The file passes only if a chain can be built for the signer certificate.
                return chain.Build(new System.Security.Cryptography.X509Certificates.X509Certificate2(certificate));
            }
            catch (Exception ignored)
            {
                Telemetry.TrackException(ignored);
            }
            return false;
        }

        private bool MatchesHashCode(string filePath)
        {
            var expected = MD5Check;
            // Without a published hash this check passes, leaving the decision to the version and
            // signature checks.
            if (string.IsNullOrWhiteSpace(expected))
                return true;

            expected = expected.Trim();
            byte[] hash;
            using (var md5 = System.Security.Cryptography.MD5.Create())
            using (var stream = File.OpenRead(filePath))
            {
                hash = md5.ComputeHash(stream);
            }

            // BitConverter yields "AB-CD-…" and the dashes are stripped. The expected value may
            // therefore be hex with or without dashes in any case, or exact Base64.
            var hex = BitConverter.ToString(hash).Replace("-", string.Empty);
            return string.Equals(hex, expected.Replace("-", string.Empty), StringComparison.OrdinalIgnoreCase)
                || string.Equals(Convert.ToBase64String(hash), expected, StringComparison.Ordinal);
        }

        #endregion
    }
}
