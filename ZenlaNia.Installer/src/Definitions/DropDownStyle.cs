namespace ZenlaNia.Installer.Definitions
{
	/// <summary>
	/// The drop-down kinds BorderPaint draws a button for; None is a plain frame.
	/// </summary>
	public enum DropDownStyle
	{
		None,
		DropDown,
		DropDownList,
		EditorButton
	}

	/// <summary>
	/// State of a drawn combo or editor button.
	/// </summary>
	public enum ButtonState
	{
		Normal,
		Hover,
		Pressed
	}
}
