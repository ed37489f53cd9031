using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Replaces only the themed background of toolbar elements with a grey outline; every other
	/// element is drawn by the control as usual.
	/// </summary>
	class QuickEditFormToolbarDrawFilter : Infragistics.Win.IUIElementDrawFilter
	{
		public bool DrawSignpost
		{
			get { return _drawSignpost; }
			set { _drawSignpost = value; }
		}
		bool _drawSignpost = true;

		/// <summary>
		/// Called when about to draw an element.
		/// </summary>
		/// <param name="drawParams">Provides information about the element and provides context information for the draw operation.</param>
		/// <returns>True, so that the control does not draw the element itself.</returns>
		public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
			if (_drawSignpost)
			{
				// Leaves an 8-pixel strip on the right for the arrow tip, so the box itself has no
				// right border.
				var borders = new Rectangle(drawParams.Element.Rect.Left, drawParams.Element.Rect.Top, drawParams.Element.Rect.Width - 8, drawParams.Element.Rect.Height);

				drawParams.DrawBorders(UIElementBorderStyle.Solid, (Border3DSide.Top | Border3DSide.Left | Border3DSide.Bottom), KnownColors.FontGray, borders, borders);

				// Midpoint of the box height; for a height of 24 this is 13, and the two lines
				// meet near y 12 to 14 at the element's right edge.
				var start = (1 + borders.Height / 2);
				// Antialiases the diagonal arrow lines; the straight borders above are unaffected.
				drawParams.Graphics.SmoothingMode = SmoothingMode.HighQuality;
				drawParams.Graphics.DrawLine(KnownPens.FontGray, borders.Width, borders.Top, drawParams.Element.Rect.Width, start + 1);
				drawParams.Graphics.DrawLine(KnownPens.FontGray, drawParams.Element.Rect.Width, start - 1, borders.Width - 1, borders.Bottom);
			}
			else
			{
				drawParams.DrawBorders(UIElementBorderStyle.Solid, Border3DSide.All, KnownColors.FontGray, drawParams.Element.Rect, drawParams.Element.Rect);
			}

			return true;
		}

		/// <summary>
		/// Called to determine which draw phases an IUIElementDrawFilter object wants to filter.
		/// </summary>
		/// <param name="drawParams">Provides information about the element and provides context information for the draw operation.</param>
		/// <returns>A combination of flags from the <see cref="DrawPhase" /> enumeration.</returns>
		public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
			// Only toolbar elements get filtered, and only before the theme draws, so returning
			// true skips the themed background.
			if (drawParams.Element is ToolbarUIElement)
				return DrawPhase.BeforeDrawTheme;

			return DrawPhase.None;
		}
	}
}
