namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// Whose settings a provider holds: the engine's, the form layouts (UI), a project's, one
	/// user's within a project, the desktop program's own (Desktop, file DesktopSettings.cus), or
	/// a project's settings read outside an open project (DesktopSettings). Every name has its own
	/// value: the name goes into file and table names and the number into broadcasts.
	/// </summary>
	public enum CitaviSettingsType
	{
		Engine,
		UI,
		Project,
		ProjectUser,
		Desktop,
		DesktopSettings
	}
}
