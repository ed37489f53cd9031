namespace ZenlaNia.Citavi.Settings
{
    /// <summary>
    /// Options saying which admin settings an admin settings file (AdminSettings.csd) holds.
    /// </summary>
    public class AdminSettingsExportOptions
    {
        public bool DisableAutoCheckForLiveUpdate { get; set; }

        public bool DisableBackup { get; set; }

        public bool DisableCache { get; set; }

        public bool DisableEMail { get; set; }

        public bool DisableProxyConfiguration { get; set; }

        /// <summary>
        /// Writes the current proxy configuration into the file as the admin proxy.
        /// </summary>
        public bool IncludeProxyConfiguration { get; set; }
    }
}
