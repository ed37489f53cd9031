namespace Infragistics.Win.UltraWinToolbars
{
    #region MenuMergeType
	/// <summary>
	/// Used to determine how menu tools are merged.
	/// </summary>
	public enum MenuMergeType
	{
        /// <summary>
        /// The default merge type.  This uses the MenuMergeType of the parent menu.
        /// </summary>
		Default,

        /// <summary>
        /// Adds the menu tool as a new menu item to the parent menu. Both parent and merged menu items will still be on the menu.
        /// </summary>
		Add,

        /// <summary>
        /// Merges the tools on the merged menu with the parent tools. Only the intersecting tools are merged. Differing tools, like buttons which don't exist on the merged menu, will still be shown.
        /// </summary>
		MergeItems,

        /// <summary>
        /// Removes the menu from the UI. This basically makes the menu tool disappear when merged.
        /// </summary>
		Remove,

        /// <summary>
        /// Replaces the parent menu with the merged menu when merged.
        /// </summary>
		Replace
	}
    #endregion //MenuMergeType
}
