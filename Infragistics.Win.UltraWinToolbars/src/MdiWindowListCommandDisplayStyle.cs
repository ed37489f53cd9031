using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
	#region MdiWindowListCommandDisplayStyle
	/// <summary>
	/// Enumeration used to determine how the Mdi Window List should be displayed.
	/// </summary>
    /// <seealso cref="UltraToolbarSettings.MdiWindowListCommandDisplayStyle"/>
	public enum MdiWindowListCommandDisplayStyle
	{
        /// <summary>
        /// Do not show the MDI Window List
        /// </summary>
		Hide = 0,

        /// <summary>
        /// This mode displays the window list as a popup menu.
        /// </summary>
		DisplayOnMenu = 1,

        /// <summary>
        /// This mode displays a dialog of windows.
        /// </summary>
		DisplayOnDialog = 2,

        /// <summary>
        /// This mode displays both a popup menu and a dialog.
        /// </summary>
		DisplayOnMenuAndDialog = DisplayOnMenu | DisplayOnDialog
	}
	#endregion //MdiWindowListCommandDisplayStyle
}
