namespace ZenlaNia.Drawing
{
	/// <summary>
	/// The roles a color plays in a color scheme.
	/// </summary>
	public enum ColorSchemeMember
	{
		None,
		Light,
		Middle,
		Dark,
		DarkDark,
		Selection,
		Selected,
		Line,
		FieldBackground,
		BackgroundWhite,
		LabelLinkBlueHovered,
		TabControlTabSelected
	}
}
