namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Names of the registry values among the admin settings (<see cref="Settings.AdminSettings.AdminSettingsRegistryKey"/>)
	/// that switch dialogs of the program on or off.
	/// </summary>
	internal static class AdminConfigurationKeys
	{
		/// <summary>Whether the confirmation is shown before references are deleted (default: shown).</summary>
		public const string Citavi_DisplayDeleteRefDialog = "DisplayDeleteRefDialog";
	}
}
