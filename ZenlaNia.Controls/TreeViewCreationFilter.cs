using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Gives the rows of a grid and the nodes of a tree the look of the system tree view: a row or node in one of
	/// the chosen states (hot under the mouse, selected) gets the tree view's item background behind its content.
	/// </summary>
	public class TreeViewCreationFilter : IUIElementCreationFilter
	{
		readonly UITreeNodeState _states;

		/// <summary>Hot and selected rows or nodes get the tree view look.</summary>
		public TreeViewCreationFilter() : this(UITreeNodeState.Hot | UITreeNodeState.Selected) { }

		public TreeViewCreationFilter(UITreeNodeState states)
		{
			_states = states;
		}

		public bool BeforeCreateChildElements(UIElement parent) => false;

		public void AfterCreateChildElements(UIElement parent)
		{
			bool selected;
			if (parent is RowUIElement rowElement && rowElement.Row != null) selected = rowElement.Row.Selected;
			else if (parent is NodeTextUIElement nodeElement && nodeElement.Node != null) selected = nodeElement.Node.Selected;
			else return;

			UITreeNodeState state = 0;
			if (selected) state |= UITreeNodeState.Selected;
			if (parent.IsMouseOver) state |= UITreeNodeState.Hot;
			state &= _states;
			if (state == 0) return;

			// Inserted first, so it is drawn behind the cells of the row or the text of the node.
			parent.ChildElements.Insert(0, new TreeViewItemUIElement(parent, state) { Rect = parent.Rect });
		}
	}
}
