namespace Infragistics.Win.UltraWinToolbars
{
	#region NavigationSource
	/// <summary>
	/// Indicates the source of a navigation attempt.
	/// </summary>
	/// <seealso cref="UltraToolbarsManager.NavigateHistory"/>
	public enum NavigationSource
	{
		/// <summary>
		/// Indicates that the navigation is due to an external action.
		/// </summary>
		Manual = 0,

		/// <summary>
		/// Indicates that the navigation is due to the end user clicking the back button.
		/// </summary>
		BackButton = 1,

		/// <summary>
		/// Indicates that the navigation is due to the end user clicking the forward button.
		/// </summary>
		ForwardButton = 2,

		/// <summary>
		/// Indicates that the end user is navigating via the navigation menu.
		/// </summary>
		DropDownList = 3
	}
	#endregion // NavigationSource
}
