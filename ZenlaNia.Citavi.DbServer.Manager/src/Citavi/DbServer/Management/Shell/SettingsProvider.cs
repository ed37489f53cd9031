using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Loads and saves the manager's settings as XML in the user's application data: the current ones
    /// beside user.config, those of version 5 in the folder of that version.
    /// </summary>
    public static class SettingsProvider
    {
        #region Properties

        internal static string SettingsPath => Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "FensaTor", "Citavi DBServer Manager", "settings.config");
        internal static string Garvetro5SettingsPath => Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "FensaTor", "Citavi DBServer Manager 5", "settings.config");

        #endregion

        #region Methods

        /// <summary>
        /// Drops the version 5 connections whose database is not of version 5 any more (it was converted);
        /// connections that cannot be reached are kept.
        /// </summary>
        public static async Task CleanCitavi5SettingsAsync(CancellationToken cancellationToken)
        {
            var settings = LoadGarvetro5Settings();
            if (settings.Servers == null || !settings.Servers.Any())
                return;

            var removed = false;
            foreach (var entry in settings.Servers.ToList())
            {
                try
                {
                    var server = await SqlConnectionParser.ConvertToServerConnectionAsync(SqlConnectionParser.GetDecryptedConnectionString(entry.ConnectionString), cancellationToken);
                    if (server == null || !server.IsOnline || server.Database == null || !server.Database.IsOnline)
                        continue;
                    if (!await server.Database.GetIsCitavi5DatabaseAsync(cancellationToken))
                    {
                        settings.Servers.Remove(entry);
                        removed = true;
                    }
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception exception)
                {
                    Telemetry.TrackException(exception);
                }
            }
            if (removed)
                SaveGarvetro5Settings(settings);
        }

        public static Settings Load() => Load(SettingsPath);

        public static Settings LoadGarvetro5Settings() => Load(Garvetro5SettingsPath);

        public static void Save(Settings settings) => Save(SettingsPath, settings);

        public static void SaveGarvetro5Settings(Settings settings) => Save(Garvetro5SettingsPath, settings);

        /// <summary>
        /// A missing file gives empty settings.
        /// </summary>
        private static Settings Load(string path) => File.Exists(path) ? StorageProvider.LoadFromXml<Settings>(path) : new Settings();

        private static void Save(string path, Settings settings)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            StorageProvider.SaveToXml(path, settings);
        }

        #endregion
    }
}
