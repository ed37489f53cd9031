namespace Infragistics.Win.UltraWinToolbars
{
	#region MultiMonitorDropDownBehavior
	/// <summary>
	/// Enumeration of behavior options for popups or menus on a monitor other than the one on which the dropdown exists. For example, if you end a form near the bottom of the screen, and there's a drop down toolbar under it, the drop down will show on the second screen (i.e. placed below the cursor). While this enum was possibly designed with multi-monitors in mind, it can be used for virtually any scenario where the dropdown needs to be shifted to avoid overlapping the form. For example, you may choose to shift the dropdown above and to the left of the cursor.
	/// </summary>
	public enum MultiMonitorDropDownBehavior
	{
		/// <summary>
		/// The popup will shift horizontally and vertically on the same monitor from the cursor so it doesn't overlap the ExcludeFromShiftingRect of the popup. For example, the popup can shift below, above, to the left, or to the right of the cursor.
		/// </summary>
		ShiftToMonitorWithExclusionRect = 0,

		/// <summary>
		/// The popup will shift to the monitor that has the cursor in it, and then position the popup to the right and bottom from the cursor, if possible.
		/// </summary>
		ShiftToMonitorWithCursor = 1,

		/// <summary>
		/// The popup will use the monitor that has the cursor in it explicitly. The popup will be positioned above, below, to the left, or to the right of the cursor in that order based on where there's room.
		/// </summary>
		UseMonitorWithCursor = 2,

		/// <summary>
		/// Calculates each monitor's intersecting rect with the popup and then uses the monitor that has the larger intersecting rect. If you actually have a multi-monitor setup with a large desktop, using this option could be aggravating. For example, picture a dual monitor setup with brightside monitors where the popup intersects more of the first monitor; with this option, it would be jarring to the user if the popup jumped to the second screen to use it if doesn't need to. This option exists for single screen setups where the popup needs to overlap content, but is will stay within the screen while overlapping the content as little as possible.
		/// </summary>
		UseMonitorWithLargerDropRectPortion = 3,

		/// <summary>
		/// No adjustments for the multi-monitor scenario are done. This is akin to just the built-in Windows behavior, in which the popup adjusted for the monitor it intersects the most, but within that monitor will flip above, below, to the left, or to the right of the cursor to remain on the monitor.
		/// </summary>
		None = 4,

		/// <summary>
		/// The default behavior, which is the same as <see cref="UltraWinToolbars.MultiMonitorDropDownBehavior.None"/>. I.e. just use Windows built-in behavior.
		/// </summary>
		Default = 5
	}
	#endregion //MultiMonitorDropDownBehavior
}
