namespace Infragistics.Win.UltraWinToolbars
{
	#region NavigationButtonStyle

	/// <summary>
    /// Enumeration of values that indicates the out-of-box behavior of the navigation buttons and menu on a title bar toolbar.
    /// </summary>
    /// <remarks>
    /// <para class="body">The out-of-box behavior is the behavior that will be applied when the end user runs the application unless the navigation events are hooked and trapped programmatically.</para>
    /// <para class="body"><b>Out-of-Box</b> controls if the out-of-box functionality is applied. Meaning, this is the functionality that's automatically applied by the control when the end user clicks a tool (when event trapping is not used). This functionality is then applied in addition to the event firing if the event is also trapped programmatically.</para>
    /// <para class="note"><b>Note: </b>Use the <see cref="UltraToolbarsManager.NavigateHistory"/> event</para>
    /// <seealso cref="UltraToolbarSettings.NavigationButtonsMode"/>
    /// <seealso cref="UltraToolbarsManager.NavigateHistory"/>
    /// </remarks>
	public enum NavigationButtonStyle
	{
		/// <summary>
		/// Indicates the NavigationButtonStyle should be inherited from its ancestor tools and settings. Eventually defaults to NavigationButtonStyle.None. This style has no Out-Of-Box functionality.
		/// </summary>
		Default = 0,

		/// <summary>
		/// No special navigation buttons will be displayed. All other navigation-related properties will be ignored. This style has no Out-Of-Box functionality.
		/// </summary>
		None = 1,

		/// <summary>
		/// Indicates that the special navigation buttons will be displayed, but the navigation menu will not be displayed. The <see cref="UltraWinToolbars.NavigateHistoryEventArgs.UserHasAlreadyNavigated"/> property will return false.
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Out-of-Box</b> functionality:</para>
		/// <ol>
		/// <li><b>Back button disabled </b> When a user clicks on the Back button, the NavigateBackAndForward event is fired which passes NavigationDirection.ResetUserHistory. If the event is <b>not</b> cancelled, then the Back and Forward buttons are disabled.</li>
		/// <li><b>Forward button disabled </b> When a user clicks on the ForwardButton, the NavigateBackAndForward event is fired which passes NavigationDirection.Forward. If the event is <b>not</b> cancelled, then the Back and Forward buttons are disabled.</li>
		/// </ol>
		/// </remarks>
		Linear = 2,

		/// <summary>
		/// Indicates that the special navigation buttons are displayed as well as the navigation menu that shows Back and Forward items. In addition, if the ContextTabGroup is hidden, the History menu will be displayed. All navigation events are fired at the appropriate time, and the end user must programmatically enable and disable the navigation buttons and the navigation menu. The <see cref="UltraWinToolbars.NavigateHistoryEventArgs.UserHasAlreadyNavigated"/> property will return true.
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Out-of-Box</b> functionality:</para>
		/// <ol>
		/// <li><b>Navigation menu Back/Forward items removed </b> When a user clicks on the Back button, the NavigateBackAndForward event is fired which passes NavigationDirection.ResetUserHistory. If the event is <b>not</b> cancelled, then the Back and Forward items are removed from the navigation menu. Likewise, when a user clicks on the ForwardButton, the NavigateBackAndForward event is fired which passes NavigationDirection.Forward. If the event is <b>not</b> cancelled, then the Back and Forward items are removed from the navigation menu.</li>
		/// <li><b>History menu items removed from History Menu </b> While not on a ContextTabGroup, when the end user navigates to a new window, the NavigateBackAndForward event will be fired passing NavigationDirection.ResetUserHistory. If the event is <b>not</b> cancelled, all items are removed from the History menu.</li>
		/// </ol>
		/// </remarks>
		History = 3
	}

	#endregion // NavigationButtonStyle
}
