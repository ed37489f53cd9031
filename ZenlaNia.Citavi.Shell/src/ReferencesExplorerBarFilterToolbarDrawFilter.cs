using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Draws the filter toolbar of the references explorer bar without its own borders, so it sits
	/// flat inside the explorer bar group.
	/// </summary>
	internal class ReferencesExplorerBarFilterToolbarDrawFilter : IUIElementDrawFilter
	{
		bool IUIElementDrawFilter.DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
			// Returning true in BeforeDrawBorders skips the toolbar's border.
			return drawParams.Element is ToolbarUIElement;
		}

		DrawPhase IUIElementDrawFilter.GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
			return drawParams.Element is ToolbarUIElement ? DrawPhase.BeforeDrawBorders : DrawPhase.None;
		}
	}
}
