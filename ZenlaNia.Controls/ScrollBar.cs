using Infragistics.Win.UltraWinScrollBar;

namespace ZenlaNia.Controls
{
	/// <summary>Scroll bar of the program's lists (the smart repeaters): the suite's scroll bar with its range, steps and look.</summary>
	public class ScrollBar : UltraScrollBar
	{
	}
}
