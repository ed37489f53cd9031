namespace Infragistics.Win.UltraWinToolbars
{
	#region LabelMenuDisplayStyle
	/// <summary>
	/// Determines default appearance of label menus.
	/// </summary>
	public enum LabelMenuDisplayStyle
	{
		/// <summary>
		/// Determines display style from environment
		/// </summary>
		Default = 0,

		/// <summary>
		/// Displays label menu as normal popup menu.
		/// </summary>
		Standard = 1,

		/// <summary>
		/// Displays label menu as header in application menu tool.
		/// </summary>
		Header = 2
	}
	#endregion //LabelMenuDisplayStyle
}
