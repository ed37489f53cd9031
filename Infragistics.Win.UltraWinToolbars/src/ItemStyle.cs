using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
    #region ItemStyle
    /// <summary>
    /// Used to resolve the look for the control representation of a tool object.
    /// </summary>
    /// <remarks>
    /// <para class="body">Basically, this controls which kind of UIElement is used, which affects how the buttonId is drawn.</para>
	///	<para class="note"><b>Note</b>: You only need to set the Style on the AppearanceBase Appearance (e.g. UltraToolbarsManager.Tools.All.Appearance or PopupMenuTool.Appearance), and all tools derived from those objects will rely on them.</para>
    /// </remarks>
    public enum ItemStyle
    {
		/// <summary>
		/// In this mode, no state highlight is provided when the mouse hovers over the buttonId. The check image will appear pressed if the buttonId is checked.
		/// </summary>
		Button = 0,

		/// <summary>
		/// In this mode, the mouse hover state is shown over the tool and if it's checked, the check highlight is shown.
		/// </summary>
        StateButton = 1
    }
    #endregion //ItemStyle
}
