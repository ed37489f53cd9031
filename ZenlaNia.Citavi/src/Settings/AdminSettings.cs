/*
 * Reads machine-wide admin policy values from the registry under one key, whose path depends on
 * whether the process runs as 64-bit. Most settings are expression-bodied properties that call
 * GetFromRegistryOrDefault again on every access and fall back to false, null or 0 when the value
 * is absent. DisableAutoCheckForLiveUpdate_Flag and SharedAttachmentsFolder are static fields
 * instead, so they are read once during type initialization. SharedCitationStylesFolder can be
 * overridden in memory, and WebProxy builds its proxy once from a separate WebProxy subkey and
 * then caches the result, even when that result is null.
 */
using System;
using Microsoft.Win32;
using ZenlaNia.Citavi.DataExchange;
using RootRegistryNode=Microsoft.Win32.RegistryUtility.RootRegistryNode;

namespace ZenlaNia.Citavi.Settings
{
    public class AdminSettings
    {
        /// <summary>
        /// Stays null until the first read of AdminSettingsRegistryKey; after that it holds the
        /// path for the rest of the process, because the process bitness cannot change.
        /// </summary>
        private static string _adminSettingsRegistryKey;
        public static string AdminSettingsRegistryKey
        {
            get {
                // The null check makes the path a one-time lazy computation. A 64-bit process gets
                // the path under Wow6432Node and a 32-bit process gets the plain path.
                if (_adminSettingsRegistryKey == null)
                {
                    if (Environment.Is64BitProcess)
                    {
                        _adminSettingsRegistryKey = @"Software\Wow6432Node\ZenlaNia Software\Citavi 7\AdminSettings";
                    }
                    else
                    {
                        _adminSettingsRegistryKey = @"Software\ZenlaNia Software\Citavi 7\AdminSettings";
                    }
                }
                return _adminSettingsRegistryKey;
            }
        }

        /// <summary>
        /// Derived from the base key on each access by appending the AddOns segment, so it always
        /// follows the bitness choice made above.
        /// </summary>
        public static string AdminSettingsAddOnsRegistryKey => AdminSettingsRegistryKey + @"\AddOns";

        private static string _adminSettingsWebProxyRegistryKey;
        /// <summary>
        /// Uses the same bitness rule as AdminSettingsRegistryKey but builds its own full literal
        /// path and cache field. Changing one path therefore does not change the other.
        /// </summary>
        private static string AdminSettingsWebProxyRegistryKey
        {
            
            get {
                if (_adminSettingsWebProxyRegistryKey == null)
                {
                    if (Environment.Is64BitProcess)
                    {
                        _adminSettingsWebProxyRegistryKey = @"Software\Wow6432Node\ZenlaNia Software\Citavi 7\AdminSettings\WebProxy";
                    }
                    else
                    {
                        _adminSettingsWebProxyRegistryKey = @"Software\ZenlaNia Software\Citavi 7\AdminSettings\WebProxy";
                    }
                }
                return _adminSettingsWebProxyRegistryKey;

            }


        }

        /// <summary>
        /// Each access queries the registry again, so a value an administrator changes while the
        /// program runs shows up on the next read.
        /// </summary>
        public static string Authority => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(Authority), (string)null, RootRegistryNode.Native);

        public static bool AllowCloudProjectFileLinks => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(AllowCloudProjectFileLinks), false, RootRegistryNode.Native);

        public static string DbServerConnectionString => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(DbServerConnectionString), (string)null, RootRegistryNode.Native);

        public static bool DisableAutoCheckForLiveUpdate => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(DisableAutoCheckForLiveUpdate), false, RootRegistryNode.Native);

        /// <summary>
        /// Copies the registry value once, when the static fields are initialized. After that it is
        /// a public, writable field, so later reads see any in-process assignment rather than the
        /// registry.
        /// </summary>
        public static bool DisableAutoCheckForLiveUpdate_Flag = DisableAutoCheckForLiveUpdate;

        public static bool DisableBackup => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(DisableBackup), false, RootRegistryNode.Native);

        public static bool DisableAddOnStore => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(DisableAddOnStore), false, RootRegistryNode.Native);

        public static bool DisableDbServerKnownProjectsPassword => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(DisableDbServerKnownProjectsPassword), false, RootRegistryNode.Native);

        public static bool DisableCeip => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(DisableCeip), false, RootRegistryNode.Native);

        public static bool DisableNewLocalProjects => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(DisableNewLocalProjects), false, RootRegistryNode.Native);

        public static bool DisableProxyConfiguration => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(DisableProxyConfiguration), false, RootRegistryNode.Native);

        /// <summary>
        /// True if either value name is set to true. For example, DisableWelcomeScreen being absent
        /// (false) and DisableFirstStartAssistant being true still disables the screen.
        /// </summary>
        public static bool DisableWelcomeScreen
            =>  Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(DisableWelcomeScreen), false, RootRegistryNode.Native)
               || Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, "DisableFirstStartAssistant", false, RootRegistryNode.Native);

        public static bool DisableAiFeatures => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(DisableAiFeatures), false, RootRegistryNode.Native);

        public static bool DisablePDFCompression => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(DisablePDFCompression), false, RootRegistryNode.Native);

        /// <summary>
        /// Reads an integer that defaults to 0 and casts it to the enum. No range check is made, so
        /// an integer with no matching enum member still produces an enum value.
        /// </summary>
        public static DeleteUserSettingsOnShutdown DeleteUserSettingsOnShutdown => (DeleteUserSettingsOnShutdown)Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(DeleteUserSettingsOnShutdown), 0, RootRegistryNode.Native);

        public static string SettingsCacheFolder => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(SettingsCacheFolder), (string)null, RootRegistryNode.Native);

        private static string _sharedCitationStylesFolder;
        public static string SharedCitationStylesFolder
        {
            // A non-empty in-memory value takes precedence over the registry. Assigning null or an
            // empty string makes the getter fall back to the registry value again.
            get => string.IsNullOrEmpty(_sharedCitationStylesFolder)
                       ? Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(SharedCitationStylesFolder), (string)null, RootRegistryNode.Native)
                       : _sharedCitationStylesFolder;

            set => _sharedCitationStylesFolder = value;
        }

        /// <summary>
        /// A field rather than a property, so the registry is read only once, during type
        /// initialization, and later registry changes are not picked up.
        /// </summary>
        public static string SharedAttachmentsFolder = Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(SharedAttachmentsFolder), (string)null, RootRegistryNode.Native);

        public static bool SkipLoginWindow => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(SkipLoginWindow), false, RootRegistryNode.Native);

        public static bool DisableCitaviAccount => Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsRegistryKey, nameof(DisableCitaviAccount), false, RootRegistryNode.Native);

        private static CitaviWebProxy _webProxy = null;
        /// <summary>
        /// Set to true before any registry read, so each later call returns the cached _webProxy,
        /// including null when no ProxyType was configured.
        /// </summary>
        private static bool _webProxyInitialized;

        internal static CitaviWebProxy WebProxy
        {
            get
            {
                if (_webProxyInitialized)
                    return _webProxy;
                _webProxyInitialized = true;

                // ProxyType is first read as a string only to test whether it is present. A
                // missing or empty value leaves the proxy null permanently.
                var proxyType = Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsWebProxyRegistryKey, "ProxyType", (string)null, RootRegistryNode.Native);
                if (string.IsNullOrEmpty(proxyType)) return _webProxy;

                _webProxy = new CitaviWebProxy();

                // ProxyType is read a second time, now as a WebProxyType, with CustomProxy as the
                // default. Host, Port, UserName and Password default to null when their values are
                // absent.
                _webProxy.SetWebProxy(Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsWebProxyRegistryKey, "ProxyType", WebProxyType.CustomProxy, RootRegistryNode.Native),
                                      Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsWebProxyRegistryKey, "Host", (string)null, RootRegistryNode.Native),
                                      Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsWebProxyRegistryKey, "Port", (string)null, RootRegistryNode.Native),
                                      Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsWebProxyRegistryKey, "UserName", (string)null, RootRegistryNode.Native),
                                      Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsWebProxyRegistryKey, "Password", (string)null, RootRegistryNode.Native),
                                      false);

                // Expect100Continue defaults to false when the value is missing under the WebProxy
                // subkey.
                _webProxy.Expect100Continue = Microsoft.Win32.RegistryUtility.GetFromRegistryOrDefault(AdminSettingsWebProxyRegistryKey, "Expect100Continue", false, RootRegistryNode.Native);

                return _webProxy;
            }
        }
    }
}
