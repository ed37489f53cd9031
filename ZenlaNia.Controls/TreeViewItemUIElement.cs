using System.Drawing;
using System.Windows.Forms.VisualStyles;
using Infragistics.Win;

namespace ZenlaNia.Controls
{
	/// <summary>The background of a hot or selected item of the system tree view (added by TreeViewCreationFilter).</summary>
	public class TreeViewItemUIElement : UIElement
	{
		const int TVP_TREEITEM = 1, TREIS_HOT = 2, TREIS_SELECTED = 3, TREIS_HOTSELECTED = 6;

		readonly UITreeNodeState _state;

		public TreeViewItemUIElement(UIElement parent, UITreeNodeState state) : base(parent)
		{
			_state = state;
		}

		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			bool selected = (_state & UITreeNodeState.Selected) != 0, hot = (_state & UITreeNodeState.Hot) != 0;
			var element = VisualStyleElement.CreateElement("TREEVIEW", TVP_TREEITEM, selected ? (hot ? TREIS_HOTSELECTED : TREIS_SELECTED) : TREIS_HOT);
			if (VisualStyleRenderer.IsSupported && VisualStyleRenderer.IsElementDefined(element))
			{
				new VisualStyleRenderer(element).DrawBackground(drawParams.Graphics, Rect);
				return;
			}
			// Without visual styles: a light highlight, stronger for selected items.
			using (var brush = new SolidBrush(Color.FromArgb(selected ? 96 : 40, SystemColors.Highlight)))
				drawParams.Graphics.FillRectangle(brush, Rect);
		}
	}
}
