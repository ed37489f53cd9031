// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinTree): the tree control and its nodes, shown in a WinForms TreeView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTree
{
	#region Enums
	public enum NodeStyle { Default = 0, Standard, CheckBox, CheckBoxTriState, CheckBoxTriStateWhenExpanded, OptionButton, OptionTree, Synchronized, ExpandOwnerColumnText, BlackArrowIndicator }
	public enum SortType { Default = 0, None, Ascending, Descending, AscendingFixedNodes, DescendingFixedNodes }
	public enum Scrollbar { Default = 0, Basic, Both, Hide, ShowIfNeeded, ShowVertical, Vertical, VerticalOnly }
	public enum ScrollBounds { Default = 0, None, ScrollToFill, ScrollToLastItem }
	public enum SelectType { Default = 0, None, Single, SingleAutoDrag, Extended, ExtendedAutoDrag }
	public enum ShowExpansionIndicator { Default = 0, Always, Never, CheckOnExpand, CheckOnDisplay }
	public enum NodeConnectorStyle { Default = 0, None, Dotted, Dashed, Solid, Inset, Raised }
	public enum CellClickAction { Default = 0, ActivateCell, ActivateAndEdit, EditCell, SelectNodeOnly, RowSelect }
	public enum NodeDoubleClickAction { Default = 0, None, ToggleExpansion }
	public enum NodePosition { First = 0, Last, Next, Previous }
	public enum ViewStyle { Default = 0, Standard, Grid, FreeForm, OutlookExpress, SingleBand }
	public enum UltraTreeAction
	{
		FirstNode, LastNode, NextNode, PrevNode, NextVisibleNode, PrevVisibleNode, FirstVisibleNode, ExpandActiveNode, CollapseActiveNode,
		ExpandNextNode, CollapseAll, ExpandAll, NextPage, PrevPage, InViewAndOnScreen, MoveSelectionNextOrPrev, ToggleCheckbox, ToggleActiveNode
	}
	#endregion

	/// <summary>Settings of nodes: set on the tree, a node level, a nodes collection or a node; the nearest set value applies.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Override
	{
		public Appearance NodeAppearance { get; set; } = new Appearance();
		public Appearance SelectedNodeAppearance { get; set; } = new Appearance();
		public Appearance ActiveNodeAppearance { get; set; } = new Appearance();
		public Appearance HotTrackingNodeAppearance { get; set; } = new Appearance();
		public NodeStyle NodeStyle { get; set; }
		public SortType Sort { get; set; }
		public IComparer SortComparer { get; set; }
		public SelectType SelectionType { get; set; }
		public DefaultableBoolean ReserveImageSpace { get; set; }
		public int NodeSpacingBefore { get; set; } = -1;
		public int NodeSpacingAfter { get; set; } = -1;
		public DefaultableBoolean AllowDelete { get; set; }
		public DefaultableBoolean AllowCopy { get; set; }
		public DefaultableBoolean AllowCut { get; set; }
		public DefaultableBoolean AllowPaste { get; set; }
		public DefaultableBoolean LabelEdit { get; set; }
		public DefaultableBoolean Multiline { get; set; }
		public DefaultableBoolean UseEditor { get; set; }
		public int MaxLabelWidth { get; set; }
		public ShowExpansionIndicator ShowExpansionIndicator { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public NodeDoubleClickAction NodeDoubleClickAction { get; set; }
		public UIElementBorderStyle BorderStyleNode { get; set; }
		public object EditorComponent { get; set; }
		public Size ImageSize { get; set; }
		public DefaultableBoolean ReserveCheckBoxSpace { get; set; }
		public int ItemHeight { get; set; } = -1;
		public object Tag { get; set; }
	}

	public class NodeLevelOverridesCollection : SubObjectsCollectionBase<Override>
	{
	}

	/// <summary>Column look of a tree shown as a grid.</summary>
	public class UltraTreeColumnSettings
	{
		public UIElementBorderStyle BorderStyleCell { get; set; }
		public UIElementBorderStyle BorderStyleHeader { get; set; }
		public Appearance CellAppearance { get; set; } = new Appearance();
		public Appearance HeaderAppearance { get; set; } = new Appearance();
		public HeaderStyle HeaderStyle { get; set; }
	}

	/// <summary>Images shown left or right of a node's text.</summary>
	public class ImagesCollection : SubObjectsCollectionBase<object>
	{
		public new int Add(object image) => base.Add(image);
	}

	/// <summary>A node of the tree: text, key, images, check state and child nodes.</summary>
	public class UltraTreeNode : KeyedSubObjectBase, ISelectableItem
	{
		private string text;
		private bool expanded;
		private bool visible = true;
		private bool enabled = true;
		private CheckState checkedState;
		private Override nodeOverride;

		public UltraTreeNode() : this(null, null) { }

		public UltraTreeNode(string key) : this(key, null) { }

		public UltraTreeNode(string key, string text)
		{
			Key = key;
			this.text = text;
			Nodes = new TreeNodesCollection(this);
		}

		public TreeNodesCollection Nodes { get; }
		public TreeNodesCollection ParentNodesCollection { get; internal set; }
		public UltraTreeNode Parent => ParentNodesCollection?.ParentNode;
		public UltraTree Control => ParentNodesCollection?.Tree;
		public ImagesCollection LeftImages { get; } = new ImagesCollection();
		public VAlign LeftImagesAlignment { get; set; }
		public bool IsEditing => Control != null && Control.IsEditing(this);
		public bool HasNodes => Nodes.Count > 0;
		public bool IsRootLevelNode => Parent == null;
		public int Index => ParentNodesCollection == null ? -1 : ParentNodesCollection.IndexOf(this);
		public int Level => Parent == null ? 0 : Parent.Level + 1;
		public bool IsActive => Control != null && Control.ActiveNode == this;
		public Override Override { get { return nodeOverride ?? (nodeOverride = new Override()); } set { nodeOverride = value; } }
		public bool HasOverride => nodeOverride != null;
		public void ResetOverride() => nodeOverride = null;
		public string FullPath => Parent == null ? Text : Parent.FullPath + "\\" + Text;

		public string Text { get { return text ?? Key; } set { text = value; Control?.Dirty(); } }

		public bool Visible { get { return visible; } set { if (visible != value) { visible = value; Control?.Dirty(); } } }

		public bool Enabled { get { return enabled; } set { if (enabled != value) { enabled = value; Control?.Dirty(); } } }

		/// <summary>Opens or closes the node (BeforeExpand/BeforeCollapse may cancel).</summary>
		public bool Expanded
		{
			get { return expanded; }
			set
			{
				if (expanded == value)
					return;
				var tree = Control;
				if (tree != null && !tree.RaiseBeforeExpansion(this, value))
					return;
				expanded = value;
				if (tree != null)
				{
					tree.RaiseAfterExpansion(this);
					tree.Dirty();
				}
			}
		}

		/// <summary>Check state (AfterCheck is raised; BeforeCheck may cancel).</summary>
		public CheckState CheckedState
		{
			get { return checkedState; }
			set
			{
				if (checkedState == value)
					return;
				var tree = Control;
				if (tree != null && !tree.RaiseBeforeCheck(this, value))
					return;
				checkedState = value;
				if (tree != null)
				{
					tree.RaiseAfterCheck(this);
					tree.Dirty();
				}
			}
		}

		public bool Selected
		{
			get { return Control != null && Control.SelectedNodes.Contains(this); }
			set { Control?.SetNodeSelected(this, value); }
		}

		public UltraTreeNode NextVisibleNode => Control?.VisibleNodeAfter(this, 1);
		public UltraTreeNode PrevVisibleNode => Control?.VisibleNodeAfter(this, -1);

		public UltraTreeNode GetSibling(NodePosition position)
		{
			var list = ParentNodesCollection;
			if (list == null)
				return null;
			int index = list.IndexOf(this);
			switch (position)
			{
				case NodePosition.First: return list.Count > 0 ? list[0] : null;
				case NodePosition.Last: return list.Count > 0 ? list[list.Count - 1] : null;
				case NodePosition.Next: return index + 1 < list.Count ? list[index + 1] : null;
				default: return index > 0 ? list[index - 1] : null;
			}
		}

		public Rectangle Bounds => Control?.GetNodeBounds(this) ?? Rectangle.Empty;

		public UIElement UIElement => Control == null ? null : new UIElement(new ControlUIElementBase(Control, Control), Control, this) { Rect = Bounds };

		public void BringIntoView() => BringIntoView(false);

		/// <summary>
		/// The scrollToTop argument is ignored in this stub: it only expands the ancestors and asks
		/// the tree to make the node visible. In Infragistics, true scrolls the node to the top of
		/// the visible area.
		/// </summary>
		public void BringIntoView(bool scrollToTop)
		{
			for (var p = Parent; p != null; p = p.Parent)
				p.Expanded = true;
			Control?.EnsureVisible(this);
		}

		public void ExpandAll() => ExpandAll(ExpandAllType.Always);

		/// <summary>
		/// The type argument is ignored in this stub, so OnlyNodesWithChildren still sets Expanded
		/// on leaf nodes. In Infragistics, that value expands only nodes that have child nodes.
		/// </summary>
		public void ExpandAll(ExpandAllType type)
		{
			Expanded = true;
			foreach (var child in Nodes)
				child.ExpandAll(type);
		}

		public void CollapseAll()
		{
			foreach (var child in Nodes)
				child.CollapseAll();
			Expanded = false;
		}

		public void Remove() => ParentNodesCollection?.Remove(this);

		public void BeginEdit() => Control?.BeginEdit(this);

		/// <summary>Moves the node into another collection at a position relative to a node there.</summary>
		public void Reposition(UltraTreeNode node, NodePosition position)
		{
			var target = node.ParentNodesCollection;
			ParentNodesCollection?.Remove(this);
			int index = target.IndexOf(node);
			switch (position)
			{
				case NodePosition.First: target.Insert(0, this); break;
				case NodePosition.Last: target.Add(this); break;
				case NodePosition.Next: target.Insert(index + 1, this); break;
				default: target.Insert(Math.Max(0, index), this); break;
			}
		}

		public void Reposition(TreeNodesCollection nodes) => Reposition(nodes, nodes.Count);

		public void Reposition(TreeNodesCollection nodes, int index)
		{
			ParentNodesCollection?.Remove(this);
			nodes.Insert(Math.Min(index, nodes.Count), this);
		}

		public bool IsAncestorOf(UltraTreeNode node)
		{
			for (var p = node?.Parent; p != null; p = p.Parent)
				if (p == this) return true;
			return false;
		}

		public override string ToString() => Text;
	}

	public enum ExpandAllType { Always = 0, OnlyNodesWithChildren }

	/// <summary>Child nodes of a node or the root nodes of a tree.</summary>
	public class TreeNodesCollection : KeyedSubObjectsCollectionBase<UltraTreeNode>
	{
		private Override collectionOverride;
		private UltraTree tree;

		internal TreeNodesCollection(UltraTreeNode parentNode) { ParentNode = parentNode; }

		internal TreeNodesCollection(UltraTree tree) { this.tree = tree; }

		public UltraTreeNode ParentNode { get; }
		public UltraTree Tree => tree ?? ParentNode?.Control;
		public Override Override { get { return collectionOverride ?? (collectionOverride = new Override()); } set { collectionOverride = value; } }
		internal Override OwnOverride => collectionOverride;
		public UltraTreeNode[] AllNodes => List.ToArray();

		/// <summary>Sort in effect for these nodes (collection, parent node, node level, tree).</summary>
		public SortType SortResolved => Tree == null ? (collectionOverride?.Sort ?? SortType.Default) : Tree.ResolveSort(this);

		protected override void OnAdding(UltraTreeNode item)
		{
			item.ParentNodesCollection?.Remove(item);
			item.ParentNodesCollection = this;
		}

		protected override void OnRemoved(UltraTreeNode item)
		{
			var t = Tree;
			if (item.ParentNodesCollection == this)
				item.ParentNodesCollection = null;
			t?.OnNodeRemoved(item);
			t?.Dirty();
		}

		public override int Add(UltraTreeNode item)
		{
			int index = base.Add(item);
			Tree?.Dirty();
			return index;
		}

		public override void Insert(int index, UltraTreeNode item)
		{
			base.Insert(index, item);
			Tree?.Dirty();
		}

		public UltraTreeNode Add() => Add(null, null);

		public UltraTreeNode Add(string key) => Add(key, key);

		public UltraTreeNode Add(string key, string text)
		{
			var node = new UltraTreeNode(key, text);
			Add(node);
			return node;
		}

		public UltraTreeNode Insert(int index, string key, string text)
		{
			var node = new UltraTreeNode(key, text);
			Insert(index, node);
			return node;
		}

		public void AddRange(UltraTreeNode[] nodes) => base.AddRange(nodes);

		public override void Clear()
		{
			base.Clear();
			Tree?.Dirty();
		}
	}

	public class SelectedNodesCollection : SubObjectsCollectionBase<UltraTreeNode>
	{
		public void AddRange(UltraTreeNode[] nodes) => base.AddRange(nodes);

		/// <summary>Adds the nodes to the selection; with clearExistingSelection they replace it.</summary>
		public void AddRange(IEnumerable<UltraTreeNode> nodes, bool clearExistingSelection)
		{
			var added = nodes.ToList();
			if (clearExistingSelection)
				Clear();
			base.AddRange(added);
		}

		/// <summary>Puts the nodes in the order they are shown.</summary>
		public void SortByPosition()
		{
			var tree = List.FirstOrDefault()?.Control;
			if (tree == null)
				return;
			var order = tree.AllNodesInOrder().ToList();
			var sorted = List.OrderBy(n => order.IndexOf(n)).ToList();
			List.Clear();
			List.AddRange(sorted);
		}
	}

	#region Events
	public class NodeEventArgs : EventArgs
	{
		public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
		public UltraTreeNode TreeNode { get; }
	}

	public class CancelableNodeEventArgs : CancelEventArgs
	{
		public CancelableNodeEventArgs(UltraTreeNode node) { TreeNode = node; }
		public UltraTreeNode TreeNode { get; }
	}

	public class BeforeCheckEventArgs : CancelableNodeEventArgs
	{
		public BeforeCheckEventArgs(UltraTreeNode node, CheckState newValue) : base(node) { NewValue = newValue; }
		public CheckState NewValue { get; }
	}

	public class SelectEventArgs : EventArgs
	{
		public SelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
		public SelectedNodesCollection NewSelections { get; }
	}

	public class BeforeSelectEventArgs : CancelEventArgs
	{
		public BeforeSelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
		public SelectedNodesCollection NewSelections { get; }
	}

	public class BeforeNodesDeletedEventArgs : CancelEventArgs
	{
		public BeforeNodesDeletedEventArgs(UltraTreeNode[] nodes, bool displayPromptMsg) { Nodes = nodes; DisplayPromptMsg = displayPromptMsg; }
		public UltraTreeNode[] Nodes { get; }
		public bool DisplayPromptMsg { get; set; }
	}

	public class NodeChangedEventArgs : EventArgs
	{
		public NodeChangedEventArgs(UltraTreeNode node) { TreeNode = node; }
		public UltraTreeNode TreeNode { get; }
	}

	public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
	public delegate void BeforeNodeSelectEventHandler(object sender, BeforeSelectEventArgs e);
	public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);
	public delegate void BeforeNodeChangedEventHandler(object sender, CancelableNodeEventArgs e);
	public delegate void BeforeCheckEventHandler(object sender, BeforeCheckEventArgs e);
	public delegate void BeforeNodeDeletedEventHandler(object sender, BeforeNodesDeletedEventArgs e);

	public enum TreeEventIds { AfterSelect, BeforeSelect, AfterCheck, BeforeCheck, AfterActivate, BeforeActivate, AfterExpand, BeforeExpand, AfterCollapse, BeforeCollapse, AfterLabelEdit, BeforeLabelEdit, BeforeDelete }

	public class TreeEventManager
	{
		private readonly HashSet<TreeEventIds> disabled = new HashSet<TreeEventIds>();
		public bool AllEventsEnabled { get; set; } = true;
		public bool IsEnabled(TreeEventIds id) => AllEventsEnabled && !disabled.Contains(id);
		public void SetEnabled(TreeEventIds id, bool enabled) { if (enabled) disabled.Remove(id); else disabled.Add(id); }
	}
	#endregion

	/// <summary>The element of a node's text.</summary>
	public class NodeTextUIElement : TextUIElement
	{
		public NodeTextUIElement(UIElement parent, UltraTreeNode node) : base(parent, node?.Text) { Context = node; }
		public UltraTreeNode Node => Context as UltraTreeNode;
	}
}
