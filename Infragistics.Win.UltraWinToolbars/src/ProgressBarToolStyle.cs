namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Used to represent the ProgressBarUIElement of the ProgressBarTool.
	/// </summary>
	public enum ProgressBarToolStyle
	{
		/// <summary>
		/// Default is -1, which is outside the 0 to 3 range used by the concrete styles.
		/// </summary>
		Default				= -1,
        /// <summary>
        /// draw progress bar as system defined
        /// </summary>
		System				= 0,
        /// <summary>
        /// display progress bar in continuous mode
        /// </summary>
		Continuous			= 1,
        /// <summary>
        /// display progress bar in segmented mode
        /// </summary>
		Segmented			= 2,
        /// <summary>
        /// display progress bar in partial segmented mode
        /// </summary>
		SegmentedPartial	= 3	
	}
}
