/*
 * Custom-draws the main form's right pane toolbar through Infragistics draw filter hooks.
 * GetPhasesToFilter chooses which elements DrawElement sees and in which phase: the ShowPreview
 * button only while the Preview tab is active, popup tools and the dock area after default
 * drawing, and toolbars before their borders. DrawElement adds an arrow to that button and a
 * triangle to popup tools, suppresses toolbar borders, and outlines the dock area.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell
{
	internal class MainFormRightPaneToolbarDrawFilter : IUIElementDrawFilter
	{
		#region  Constructors 

		public MainFormRightPaneToolbarDrawFilter(MainForm mainForm)
		{
			MainForm = mainForm;
		}

		#endregion


		#region  Properties 

		public MainForm MainForm { get; private set; }

		#endregion


		#region  Methods 

		private bool DrawArrow(ref UIElementDrawParams drawParams)
		{
			var rect  = drawParams.Element.Rect;
			// The arrow box starts 15 pixels in from the right edge and is 10 wide and full
			// height. For an element whose Right is 100, it spans x 85 to 95.
			var point = new Rectangle(rect.Right - 15, drawParams.Element.Rect.Top, 10,
				drawParams.Element.Rect.Height);
			drawParams.DrawArrowIndicator(ScrollButton.Down, point, UIElementButtonState.Selected);
			return false;
		}

		bool IUIElementDrawFilter.DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
			if (drawParams.Element is ButtonToolUIElement)
				return DrawArrow(ref drawParams);
			if (drawParams.Element is PopupToolUIElement)
			{
				var rect  = drawParams.Element.RectInsideBorders;
				// The corners are (R-5,B-3), (R,B-3) and (R-3,B). With R 50 and B 20 this gives a
				// downward triangle from x 45 to 50 at y 17, with its tip at (47,20).
				var point = new Point(rect.Right - 5, rect.Bottom - 3);
				drawParams.Graphics.FillPolygon(Brushes.Black, new[]
				{
					point, new Point(point.X + 5, point.Y),
					new Point(point.X + 2, point.Y + 3)
				});
			}
			else if (drawParams.Element is ToolbarUIElement)
				return true;
			else if (drawParams.Element is UltraToolbarsDockAreaUIElement)
				drawParams.DrawBorders(UIElementBorderStyle.Solid,
					Border3DSide.Left | Border3DSide.Top | Border3DSide.Right, KnownColors.LightLineGray,
					drawParams.Element.Rect, drawParams.Element.Rect);
			return false;
		}

		DrawPhase IUIElementDrawFilter.GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
			if (drawParams.Element is ButtonToolUIElement)
			{
				var tool = drawParams.Element.GetContext(typeof(ButtonTool)) as ButtonTool;
				if (tool == null) return 0;
				if (tool.Key.Equals("ShowPreview", System.StringComparison.Ordinal) && MainForm.ActiveRightPaneTab == RightPaneTab.Preview)
					return DrawPhase.AfterDrawElement;
			}
			else if (drawParams.Element is PopupToolUIElement)
				return DrawPhase.AfterDrawElement;
			else if (drawParams.Element is ToolbarUIElement)
				return DrawPhase.BeforeDrawBorders;
			else if (drawParams.Element is UltraToolbarsDockAreaUIElement)
			{
				if (drawParams.Element is ToolbarUIElement)
					return DrawPhase.BeforeDrawBorders;
				if (drawParams.Element is UltraToolbarsDockAreaUIElement)
					return DrawPhase.AfterDrawElement;
				return 0;
			}
			return 0;
		}

		#endregion
	}
}
