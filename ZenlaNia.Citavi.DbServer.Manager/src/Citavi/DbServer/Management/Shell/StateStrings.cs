/*
 * Holds localized status texts for the splash screen, copied from resources by Load; they stay
 * null until Load runs, which App's constructor does.
 */
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.DbServer.Management.Shell;

public static class StateStrings
{
    public static void Load()
    {
        LoadSettings = DbServerManager.DbServerManager_LoadSettings;
        RefreshProjectData = DbServerManager.DbServerManager_RefreshProjectData;
    }

    public static string LoadSettings { get; private set; }
    public static string RefreshProjectData { get; private set; }
}
