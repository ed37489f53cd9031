using System;

namespace Infragistics.Win.UltraWinToolbars
{
    #region MenuAnimationStyle
    /// <summary>
    /// Used to define how menus are animated when displayed.
    /// </summary>
    /// <remarks>
    /// <para class="body">This only reflects the animation when menus are initially displayed on the scree (e.g. this does not apply for floating popup windows).</para>
    /// </remarks>
    public enum MenuAnimationStyle
    {
        /// <summary>
        /// Disables menu animation.
        /// </summary>
		None = 0,

        /// <summary>
        /// Chooses a random animation mode each time.
        /// </summary>
		Random = 1,

        /// <summary>
        /// Unfolds the menu in a manner from the top left corner.
        /// </summary>
		Unfold = 2,

        /// <summary>
        /// Slides the menu open.
        /// </summary>
		Slide = 3,

        /// <summary>
        /// Fades in the menu (alpha transparency animation).
        /// </summary>
		Fade = 4
    }
    #endregion //MenuAnimationStyle
}
