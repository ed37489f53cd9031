// Stand-in for the Infragistics WinForms suite (Infragistics.Win): the margins of an element (status bar padding).
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>Left, top, right and bottom margins of an element.</summary>
	public class UIElementMargins
	{
		public UIElementMargins(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }

		/// <summary>The same margins as a WinForms padding, for the control's own padding.</summary>
		public static implicit operator Padding(UIElementMargins margins) => margins == null ? Padding.Empty : new Padding(margins.Left, margins.Top, margins.Right, margins.Bottom);
	}
}
