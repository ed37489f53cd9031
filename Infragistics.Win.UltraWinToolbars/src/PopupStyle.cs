namespace Infragistics.Win.UltraWinToolbars
{
	#region PopupStyle
	/// <summary>
	/// Used to resolve the styling of the menus.
	/// </summary>
	/// <remarks>
	/// <para class="note"><b>Note</b>: You only need to set the PopupStyle on the AppearanceBase Appearance (e.g. UltraToolbarsManager.Tools.All.Appearance or PopupMenuTool.MenuAppearance), and all tools derived from those objects will rely on them.</para>
	/// <para class="note"><b>Note</b>: To set the <b>style</b> of individual menus, such as a context menu, push button, or menu list, set the <see cref="PopupMenuTool.Style"/> property.</para>
	/// <para class="body">Style resolution will fall back to the <see cref="PopupStyle.Menu"/> mode by default. However, the settings for AllowWrapping and ShowMenuShadows take precedence over the style set.</para>
	/// </remarks>
	public enum PopupStyle
	{
		/// <summary>
		/// Indicates that the style should fall back. In this case, it falls back to the <see cref="PopupStyle.Menu"/> style. By default, this style will only resolve at PopupMenuTools, and ToolButtonAreaAppearances. It will compute as <see cref="PopupStyle.Menu"/> for all other styles.
		/// </summary>
		Default = 0,

		/// <summary>
		/// Indicates that the popup styling should behave like a popup menu.
		/// </summary>
		Menu = 1,

		/// <summary>
		/// Toolbar styling for a popup. Default resolves to Menu rather than to this value.
		/// </summary>
		Toolbar = 2
	}
	#endregion //PopupStyle
}
