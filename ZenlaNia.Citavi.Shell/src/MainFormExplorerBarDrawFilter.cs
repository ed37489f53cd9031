/*
 * Custom drawing for the main form's explorer bar. It fills the bar with its back color and, while
 * the navigation pane is collapsed, draws the selected group's collapsed-area text vertically.
 * GetPhasesToFilter chooses the phase for each element, and DrawElement acts only in those phases.
 * Text layout uses a single lazily created StringFormat that all instances share.
 */
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;

namespace ZenlaNia.Citavi.Shell
{
    public class MainFormExplorerBarDrawFilter : IUIElementDrawFilter
    {
        #region Variables

        /// <summary>
        /// Static, so one instance is built on first use and shared by all filters.
        /// </summary>
        private static StringFormat _stringFormat;

        #endregion

        #region Constructors

        public MainFormExplorerBarDrawFilter() { }

        #endregion

        #region Properties

        public Drawing.ColorScheme ColorScheme { get; set; }

        private static StringFormat StringFormat
        {
            get
            {
                if (_stringFormat == null)
                {
                    _stringFormat = new StringFormat();
                    _stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                    _stringFormat.LineAlignment = StringAlignment.Center;
                    // Single line, vertically centered in the rectangle, with the middle of the
                    // text elided when too long.
                    _stringFormat.Trimming = StringTrimming.EllipsisPath;
                }
                return _stringFormat;
            }
        }

        #endregion

        #region IUIElementDrawFilter

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            switch (drawPhase)
            {
                // Fills the element's rectangle with its back color over the image background. The
                // switch then ends with false, so normal drawing continues.
                case DrawPhase.AfterDrawImageBackground:
                    drawParams.DrawBackColor(drawParams.Element.Rect);
                    break;
                case DrawPhase.BeforeDrawChildElements:
                    var ultraExplorerBar = drawParams.Element.Control as UltraExplorerBar;
                    // Integer math. For a client height of 500: 500/5*2 = 200, so height = 300.
                    var height = ultraExplorerBar.ClientSize.Height - (ultraExplorerBar.ClientSize.Height / 5 * 2);
                    // In rotated coordinates, x runs up the bar from the bottom edge and y runs
                    // across it. With height 500, x spans 300 to 500, which is the top 200 pixels.
                    // The width minus one is used as the rectangle's height.
                    var rectangle = new Rectangle(height, 0, ultraExplorerBar.ClientSize.Height - height, ultraExplorerBar.ClientSize.Width - 1);

                    // Translating first and then rotating puts the origin at the bottom-left
                    // corner, with text running upward.
                    drawParams.Graphics.TranslateTransform(0, ultraExplorerBar.ClientSize.Height);
                    drawParams.Graphics.RotateTransform(270);

                    drawParams.Graphics.DrawString(ultraExplorerBar.SelectedGroup.Settings.NavigationPaneCollapsedGroupAreaText, drawParams.Font, drawParams.TextBrush, rectangle, StringFormat);

                    // Undone in reverse order, so drawing after this phase is not rotated.
                    drawParams.Graphics.RotateTransform(-270);
                    drawParams.Graphics.TranslateTransform(0, -ultraExplorerBar.ClientSize.Height);

                    // True skips the default child drawing, so the rotated text replaces the
                    // element's horizontal text.
                    return true;
            }
            return false;
        }

        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            // The bar's own element always gets the background fill phase.
            if (drawParams.Element is UltraExplorerBarUIElement)
            {
                return DrawPhase.AfterDrawImageBackground;
            }
            if (drawParams.Element is TextUIElement)
            {
                var ultraExplorerBar = drawParams.Element.Control as UltraExplorerBar;
                // A text element is taken over only while the pane is collapsed and its text
                // equals, by ordinal comparison, the selected group's collapsed-area text.
                if (ultraExplorerBar != null && ultraExplorerBar.NavigationPaneExpandedState == NavigationPaneExpandedState.Collapsed)
                {
                    var textUIElement = (TextUIElement)drawParams.Element;
                    if (string.CompareOrdinal(textUIElement.Text, ultraExplorerBar.SelectedGroup.Settings.NavigationPaneCollapsedGroupAreaText) == 0)
                    {
                        return DrawPhase.BeforeDrawChildElements;
                    }
                }
            }
            return DrawPhase.None;
        }
        #endregion
    }
}
