/*
 * Replaces the background of workspace toolbar elements with a fill in their back color and a
 * white line along the bottom edge. GetPhasesToFilter picks out toolbar elements. DrawElement acts
 * only before the image background, and returning true there skips the default background for that
 * phase.
 */
using System.Drawing;

namespace ZenlaNia.Citavi.Shell
{
    internal class MainFormWorkspaceToolbarDrawFilter : Infragistics.Win.IUIElementDrawFilter
    {
        #region Constructors

        public MainFormWorkspaceToolbarDrawFilter() { }

        #endregion

        #region Properties

        public Drawing.ColorScheme ColorScheme { get; set; }

        #endregion

        bool Infragistics.Win.IUIElementDrawFilter.DrawElement(Infragistics.Win.DrawPhase drawPhase, ref Infragistics.Win.UIElementDrawParams drawParams)
        {
            if (drawPhase == Infragistics.Win.DrawPhase.BeforeDrawImageBackground)
            {
                // Fills the whole element rectangle using the appearance data passed in for this
                // element.
                drawParams.DrawBackColor(ref drawParams.AppearanceData, drawParams.Element.Rect, drawParams.Element.Rect, true);
                // The line starts at x 0 and ends at the rectangle's width, not at its right edge.
                drawParams.Graphics.DrawLine(Pens.White, 0, drawParams.Element.Rect.Bottom, drawParams.Element.Rect.Width, drawParams.Element.Rect.Bottom);
                return true;
            }

            return false;
        }

        Infragistics.Win.DrawPhase Infragistics.Win.IUIElementDrawFilter.GetPhasesToFilter(ref Infragistics.Win.UIElementDrawParams drawParams)
        {
            // The after-background phase is requested too, but DrawElement returns false for it,
            // so default drawing runs there.
            if (drawParams.Element is Infragistics.Win.UltraWinToolbars.ToolbarUIElement)
                return (Infragistics.Win.DrawPhase.BeforeDrawImageBackground | Infragistics.Win.DrawPhase.AfterDrawImageBackground);

            return Infragistics.Win.DrawPhase.None;
        }
    }
}
