namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// Handles CitaviSettingsBase.SettingsSaved; the arguments name the properties written.
	/// </summary>
	public delegate void SettingsSavedEventHandler(object sender, SettingsSavedEventArgs e);
}
