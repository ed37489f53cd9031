namespace ZenlaNia.Citavi.Settings
{
	/// <summary>
	/// Whose settings a provider holds: the engine's, the user interface's, a project's, or one
	/// user's within a project. Desktop stands for the user interface settings, DesktopSettings
	/// for a project's.
	/// </summary>
	public enum CitaviSettingsType
	{
		Engine,
		UI,
		Project,
		ProjectUser,

		Desktop = UI,
		DesktopSettings = Project
	}
}
