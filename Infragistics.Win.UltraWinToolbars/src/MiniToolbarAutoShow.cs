namespace Infragistics.Win.UltraWinToolbars
{
	#region MiniToolbarAutoShow
	/// <summary>
	/// Used to determine whether the mini toolbar is automatically shown.
	/// </summary>
    /// <seealso cref="UltraToolbarsManager.MiniToolbar"/>
	public enum MiniToolbarAutoShow
	{
        /// <summary>
        /// Disables the showing of the MiniToolbar
        /// </summary>
		Never = 0,

        /// <summary>
        /// Indicates the MiniToolbar automatically shows after a user right-clicks on a control.
        /// </summary>
		OnContextMenuClick = 1
	}
	#endregion //MiniToolbarAutoShow
}
