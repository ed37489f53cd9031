namespace ZenlaNia.Drawing
{
	/// <summary>
	/// The color schemes a project or a window can show in.
	/// </summary>
	public enum ColorSchemeIdentifier
	{
		None,
		Default,
		Blue,
		ClassicBlue,
		Gray,
		DarkGray,
		Grape,
		Brown,
		Yellow,
		Red,
		Green,
		Graphite,
		Dark,
		Black,
		Light,
		ClassicLight
	}
}
