namespace Infragistics.Win.UltraWinToolbars
{
	#region NavigationToolbarButtonType
	/// <summary>
	/// Indicates the actions that can be performed by an <see cref="UltraWinToolbars.UltraToolbar"/> that has the <see cref="UltraWinToolbars.UltraToolbar.IsNavigationToolbar"/> property set to true.
	/// </summary>
	public enum NavigationToolbarButtonType
	{
		/// <summary>
		/// Back button
		/// </summary>
		Back = 0,

		/// <summary>
		/// Forward button.
		/// </summary>
		Forward = 1,

		/// <summary>
		/// Indicates that the <see cref="UltraWinToolbars.UltraToolbar"/> should display a menu with the current navigation 
		/// center, as well as the <see cref="UltraWinToolbars.ManagerToolsSettings.UltraToolbarsManagerToolSettings.MaxNavigationHistoryItemsShown"/> of 
		/// recent navigation items.
		/// </summary>
		RecentHistory = 2
	}
	#endregion NavigationToolbarButtonType

	#region NavigationToolbarMenuItemType
	/// <summary>
	/// Identifies the role of an item in the navigation menu: back entries, the current entry, or
	/// forward entries.
	/// </summary>
	internal enum NavigationToolbarMenuItemType
	{
		Back,
		Current,
		Forward
	}
	#endregion // NavigationToolbarMenuItemType
}
