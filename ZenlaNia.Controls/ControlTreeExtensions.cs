using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Walks the control tree below a control.
	/// </summary>
	public static class ControlTreeExtensions
	{
		/// <summary>All controls below the control, children before their own children.</summary>
		public static IEnumerable<Control> GetAllControls(this Control control)
		{
			foreach (Control child in control.Controls)
			{
				yield return child;
				foreach (var descendant in child.GetAllControls()) yield return descendant;
			}
		}
	}
}
