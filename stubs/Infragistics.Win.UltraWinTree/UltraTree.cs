// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinTree): the tree control, shown in a WinForms TreeView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>Tree of UltraTreeNodes; nodes carry expansion, check state and selection, the view follows them.</summary>
	public class UltraTree : UltraControlBase
	{
		private readonly TreeView view;
		private readonly ImageList images = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
		private readonly Dictionary<object, int> imageIndex = new Dictionary<object, int>();
		private readonly Dictionary<UltraTreeNode, TreeNode> viewNodes = new Dictionary<UltraTreeNode, TreeNode>();
		private UltraTreeNode activeNode;
		private int updateCount;
		private bool syncing;
		private bool dirtyPosted;

		public UltraTree()
		{
			Nodes = new TreeNodesCollection(this);
			view = new TreeView { Dock = DockStyle.Fill, HideSelection = false, BorderStyle = System.Windows.Forms.BorderStyle.None, ImageList = images };
			view.AfterSelect += View_AfterSelect;
			view.BeforeExpand += (s, e) => { if (!syncing) e.Cancel = !SetExpanded(e.Node, true); };
			view.BeforeCollapse += (s, e) => { if (!syncing) e.Cancel = !SetExpanded(e.Node, false); };
			view.AfterCheck += View_AfterCheck;
			view.NodeMouseClick += View_NodeMouseClick;
			view.BeforeLabelEdit += (s, e) => { var args = new CancelableNodeEventArgs(NodeOf(e.Node)); BeforeLabelEdit?.Invoke(this, args); e.CancelEdit = args.Cancel; };
			view.AfterLabelEdit += (s, e) => { if (e.Label != null) { NodeOf(e.Node).Text = e.Label; AfterLabelEdit?.Invoke(this, new NodeEventArgs(NodeOf(e.Node))); } };
			view.KeyDown += (s, e) => { OnKeyDown(e); if (!e.Handled && e.KeyCode == Keys.Delete && Override.AllowDelete == DefaultableBoolean.True && (view.SelectedNode == null || !view.SelectedNode.IsEditing)) e.Handled = DeleteSelectedNodes(); };
			view.KeyUp += (s, e) => OnKeyUp(e);
			view.KeyPress += (s, e) => OnKeyPress(e);
			view.MouseDown += (s, e) => OnMouseDown(e);
			view.MouseUp += (s, e) => OnMouseUp(e);
			view.MouseMove += (s, e) => { TrackMouseElement(new Point(e.X + view.Left, e.Y + view.Top)); OnMouseMove(e); };
			view.MouseClick += (s, e) => OnMouseClick(e);
			view.MouseDoubleClick += (s, e) => { OnMouseDoubleClick(e); OnDoubleClick(e); };
			view.MouseEnter += (s, e) => OnMouseEnter(e);
			view.MouseLeave += (s, e) => { ClearMouseElement(); OnMouseLeave(e); };
			view.DragEnter += (s, e) => OnDragEnter(e);
			view.DragOver += (s, e) => OnDragOver(e);
			view.DragDrop += (s, e) => OnDragDrop(e);
			view.DragLeave += (s, e) => OnDragLeave(e);
			view.QueryContinueDrag += (s, e) => OnQueryContinueDrag(e);
			view.ItemDrag += (s, e) => SelectionDragStart?.Invoke(this, EventArgs.Empty);
			view.GotFocus += (s, e) => OnGotFocus(e);
			Controls.Add(view);
		}

		#region Properties
		protected TreeView View => view;
		public TreeNodesCollection Nodes { get; }
		public SelectedNodesCollection SelectedNodes { get; } = new SelectedNodesCollection();
		public Override Override { get; set; } = new Override();
		public NodeLevelOverridesCollection NodeLevelOverrides { get; } = new NodeLevelOverridesCollection();
		public UltraTreeColumnSettings ColumnSettings { get; } = new UltraTreeColumnSettings();
		public TreeEventManager EventManager { get; } = new TreeEventManager();
		public bool IsUpdating => updateCount > 0;
		public bool ShowLines { get { return view.ShowLines; } set { view.ShowLines = value; } }
		public bool ShowRootLines { get { return view.ShowRootLines; } set { view.ShowRootLines = value; } }
		public bool HideSelection { get { return view.HideSelection; } set { view.HideSelection = value; } }
		public bool FullRowSelect { get { return view.FullRowSelect; } set { view.FullRowSelect = value; } }
		public int Indent { get { return view.Indent; } set { view.Indent = Math.Max(0, value); } }
		public new bool AllowDrop { get { return view.AllowDrop; } set { view.AllowDrop = value; base.AllowDrop = value; } }
		public override ContextMenuStrip ContextMenuStrip { get { return view.ContextMenuStrip; } set { view.ContextMenuStrip = value; } }
		public override bool Focused => view.Focused || base.Focused;
		public DefaultableBoolean DrawsFocusRect { get; set; }
		public Scrollbar Scrollable { get { return view.Scrollable ? Scrollbar.Default : Scrollbar.Hide; } set { view.Scrollable = value != Scrollbar.Hide; } }
		public ScrollBounds ScrollBounds { get; set; }
		/// <summary>
		/// ExpansionIndicatorSize, the expansion indicator images, ExpansionIndicatorPadding and
		/// NodeConnectorStyle are only stored here and never reach the TreeView, so setting them
		/// changes nothing on screen. In Infragistics they set the size, images and padding of the
		/// expansion indicators and the style of the connector lines.
		/// </summary>
		public Size ExpansionIndicatorSize { get; set; }
		public Image ExpansionIndicatorImageExpanded { get; set; }
		public Image ExpansionIndicatorImageCollapsed { get; set; }
		public Image ExpansionIndicatorImageExpandedHotTracked { get; set; }
		public Image ExpansionIndicatorImageCollapsedHotTracked { get; set; }
		public int ExpansionIndicatorPadding { get; set; }
		public Color NodeConnectorColor { get { return view.LineColor; } set { view.LineColor = value; } }
		public NodeConnectorStyle NodeConnectorStyle { get; set; }
		public Color ImageTransparentColor { get; set; }
		public ImageList ImageList { get; set; }
		public int ImagePadding { get; set; }
		public bool AllowAutoDragScrolling { get; set; } = true;
		public int AutoDragExpandDelay { get; set; }
		public ViewStyle ViewStyle { get; set; }
		public UIElement UIElement => new ControlUIElementBase(this, this);
		/// <summary>The first node shown at the top; setting it scrolls there.</summary>
		public UltraTreeNode TopNode
		{
			get { return view.TopNode == null ? null : NodeOf(view.TopNode); }
			set
			{
				TreeNode viewNode;
				if (value != null && viewNodes.TryGetValue(value, out viewNode))
					view.TopNode = viewNode;
			}
		}

		public UltraTreeNode ActiveNode
		{
			get { return activeNode; }
			set
			{
				if (activeNode == value)
					return;
				if (value != null)
				{
					var args = new CancelableNodeEventArgs(value);
					BeforeActivate?.Invoke(this, args);
					if (args.Cancel)
						return;
				}
				activeNode = value;
				SyncActive();
				if (value != null)
					AfterActivate?.Invoke(this, new NodeEventArgs(value));
			}
		}

		/// <summary>Nodes whose check box is checked, at all levels.</summary>
		public IList<UltraTreeNode> CheckedNodes => AllNodes().Where(n => n.CheckedState == CheckState.Checked).ToList();
		#endregion

		#region Events
		public event AfterNodeSelectEventHandler AfterSelect;
		public event BeforeNodeSelectEventHandler BeforeSelect;
		public event AfterNodeChangedEventHandler AfterCheck;
		public event BeforeCheckEventHandler BeforeCheck;
		public event AfterNodeChangedEventHandler AfterActivate;
		public event BeforeNodeChangedEventHandler BeforeActivate;
		public event AfterNodeChangedEventHandler AfterExpand;
		public event BeforeNodeChangedEventHandler BeforeExpand;
		public event AfterNodeChangedEventHandler AfterCollapse;
		public event BeforeNodeChangedEventHandler BeforeCollapse;
		public event AfterNodeChangedEventHandler AfterLabelEdit;
		public event BeforeNodeChangedEventHandler BeforeLabelEdit;
		public event BeforeNodeDeletedEventHandler BeforeDelete;
		public event EventHandler SelectionDragStart;

		internal bool RaiseBeforeExpansion(UltraTreeNode node, bool expand)
		{
			var args = new CancelableNodeEventArgs(node);
			if (EventManager.IsEnabled(expand ? TreeEventIds.BeforeExpand : TreeEventIds.BeforeCollapse))
				(expand ? BeforeExpand : BeforeCollapse)?.Invoke(this, args);
			return !args.Cancel;
		}

		internal void RaiseAfterExpansion(UltraTreeNode node)
		{
			if (EventManager.IsEnabled(node.Expanded ? TreeEventIds.AfterExpand : TreeEventIds.AfterCollapse))
				(node.Expanded ? AfterExpand : AfterCollapse)?.Invoke(this, new NodeEventArgs(node));
		}

		internal bool RaiseBeforeCheck(UltraTreeNode node, CheckState newValue)
		{
			var args = new BeforeCheckEventArgs(node, newValue);
			if (EventManager.IsEnabled(TreeEventIds.BeforeCheck))
				BeforeCheck?.Invoke(this, args);
			return !args.Cancel;
		}

		internal void RaiseAfterCheck(UltraTreeNode node)
		{
			if (EventManager.IsEnabled(TreeEventIds.AfterCheck))
				AfterCheck?.Invoke(this, new NodeEventArgs(node));
		}

		private bool RaiseBeforeSelect(SelectedNodesCollection newSelection)
		{
			var args = new BeforeSelectEventArgs(newSelection);
			if (EventManager.IsEnabled(TreeEventIds.BeforeSelect))
				BeforeSelect?.Invoke(this, args);
			return !args.Cancel;
		}

		private void RaiseAfterSelect()
		{
			if (EventManager.IsEnabled(TreeEventIds.AfterSelect))
				AfterSelect?.Invoke(this, new SelectEventArgs(SelectedNodes));
		}
		#endregion

		#region Model
		internal IEnumerable<UltraTreeNode> AllNodes() => Walk(Nodes, false);

		internal IEnumerable<UltraTreeNode> AllNodesInOrder() => Walk(Nodes, false);

		private IEnumerable<UltraTreeNode> Walk(TreeNodesCollection nodes, bool visibleOnly)
		{
			foreach (var node in Sorted(nodes))
			{
				if (visibleOnly && !node.Visible)
					continue;
				yield return node;
				if (!visibleOnly || node.Expanded)
					foreach (var child in Walk(node.Nodes, visibleOnly))
						yield return child;
			}
		}

		/// <summary>The node with this key anywhere in the tree.</summary>
		public UltraTreeNode GetNodeByKey(string key) => key == null ? null : AllNodes().FirstOrDefault(n => string.Equals(n.Key, key, StringComparison.OrdinalIgnoreCase));

		internal UltraTreeNode VisibleNodeAfter(UltraTreeNode node, int step)
		{
			var visible = Walk(Nodes, true).ToList();
			int index = visible.IndexOf(node) + step;
			return index >= 0 && index < visible.Count ? visible[index] : null;
		}

		internal SortType ResolveSort(TreeNodesCollection nodes)
		{
			var sort = nodes.OwnOverride?.Sort ?? SortType.Default;
			if (sort == SortType.Default && nodes.ParentNode != null && nodes.ParentNode.HasOverride)
				sort = nodes.ParentNode.Override.Sort;
			int level = nodes.ParentNode == null ? 0 : nodes.ParentNode.Level + 1;
			if (sort == SortType.Default && level < NodeLevelOverrides.Count)
				sort = NodeLevelOverrides[level].Sort;
			return sort == SortType.Default ? Override.Sort : sort;
		}

		private IComparer ResolveComparer(TreeNodesCollection nodes)
		{
			int level = nodes.ParentNode == null ? 0 : nodes.ParentNode.Level + 1;
			return nodes.OwnOverride?.SortComparer ?? (nodes.ParentNode != null && nodes.ParentNode.HasOverride ? nodes.ParentNode.Override.SortComparer : null) ?? (level < NodeLevelOverrides.Count ? NodeLevelOverrides[level].SortComparer : null) ?? Override.SortComparer;
		}

		private IEnumerable<UltraTreeNode> Sorted(TreeNodesCollection nodes)
		{
			var sort = ResolveSort(nodes);
			if (sort == SortType.Default || sort == SortType.None)
				return nodes.ToList();
			var comparer = ResolveComparer(nodes);
			var list = nodes.ToList();
			Comparison<UltraTreeNode> compare = (x, y) => comparer != null ? comparer.Compare(x, y) : string.Compare(x.Text, y.Text, StringComparison.CurrentCultureIgnoreCase);
			list.Sort(compare);
			if (sort == SortType.Descending || sort == SortType.DescendingFixedNodes)
				list.Reverse();
			return list;
		}

		private NodeStyle ResolveNodeStyle(UltraTreeNode node)
		{
			if (node.HasOverride && node.Override.NodeStyle != NodeStyle.Default) return node.Override.NodeStyle;
			var collectionOverride = node.ParentNodesCollection?.OwnOverride;
			if (collectionOverride != null && collectionOverride.NodeStyle != NodeStyle.Default) return collectionOverride.NodeStyle;
			if (node.Level < NodeLevelOverrides.Count && NodeLevelOverrides[node.Level].NodeStyle != NodeStyle.Default) return NodeLevelOverrides[node.Level].NodeStyle;
			return Override.NodeStyle;
		}

		internal void SetNodeSelected(UltraTreeNode node, bool selected)
		{
			if (selected == SelectedNodes.Contains(node))
				return;
			var extended = Override.SelectionType == SelectType.Extended || Override.SelectionType == SelectType.ExtendedAutoDrag;
			var next = new SelectedNodesCollection();
			if (extended)
				next.AddRange(SelectedNodes.ToArray());
			if (selected) next.Add(node); else next.Remove(node);
			ApplySelection(next);
		}

		private void ApplySelection(SelectedNodesCollection next)
		{
			if (next.SequenceEqual(SelectedNodes) || !RaiseBeforeSelect(next))
				return;
			SelectedNodes.Clear();
			SelectedNodes.AddRange(next.ToArray());
			Dirty();
			RaiseAfterSelect();
		}

		internal void OnNodeRemoved(UltraTreeNode node)
		{
			SelectedNodes.Remove(node);
			foreach (var child in node.Nodes)
				OnNodeRemoved(child);
			if (activeNode == node || (activeNode != null && node.IsAncestorOf(activeNode)))
				activeNode = null;
			viewNodes.Remove(node);
		}
		#endregion

		#region View
		internal void Dirty()
		{
			if (updateCount > 0 || dirtyPosted || !IsHandleCreated || IsDisposed)
				return;
			dirtyPosted = true;
			BeginInvoke((Action)(() => { dirtyPosted = false; Rebuild(); }));
		}

		public void BeginUpdate() => updateCount++;

		public void EndUpdate()
		{
			if (updateCount > 0 && --updateCount == 0)
				Rebuild();
		}

		public override void Refresh()
		{
			Rebuild();
			base.Refresh();
		}

		public void RefreshSort() => Dirty();

		/// <summary>Sorts the nodes again (the view is built sorted, so this redraws it, recursive or not).</summary>
		public void RefreshSort(TreeNodesCollection nodes, bool recursive) => Dirty();

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Rebuild();
		}

		/// <summary>Fills the TreeView from the nodes (sorted, visible ones), with their images, check boxes, expansion and selection.</summary>
		private void Rebuild()
		{
			if (updateCount > 0 || IsDisposed)
				return;
			syncing = true;
			view.BeginUpdate();
			try
			{
				var top = view.TopNode == null ? null : NodeOf(view.TopNode);
				view.Nodes.Clear();
				viewNodes.Clear();
				// A TreeView has one CheckBoxes flag for the whole control, so if any single node
				// resolves to a check box style, every node in this stub shows a check box. In
				// Infragistics, only nodes whose resolved NodeStyle is a check box style get one.
				view.CheckBoxes = AllNodes().Any(n => IsCheckStyle(ResolveNodeStyle(n)));
				view.LabelEdit = Override.LabelEdit == DefaultableBoolean.True;
				Fill(view.Nodes, Nodes);
				TreeNode activeView;
				if (activeNode != null && viewNodes.TryGetValue(activeNode, out activeView))
					view.SelectedNode = activeView;
				TreeNode topView;
				if (top != null && viewNodes.TryGetValue(top, out topView))
					view.TopNode = topView;
			}
			finally
			{
				view.EndUpdate();
				syncing = false;
			}
		}

		private static bool IsCheckStyle(NodeStyle style) => style == NodeStyle.CheckBox || style == NodeStyle.CheckBoxTriState || style == NodeStyle.CheckBoxTriStateWhenExpanded;

		private void Fill(TreeNodeCollection target, TreeNodesCollection nodes)
		{
			foreach (var node in Sorted(nodes))
			{
				if (!node.Visible)
					continue;
				var viewNode = new TreeNode(node.Text ?? string.Empty) { Tag = node, Checked = node.CheckedState == CheckState.Checked };
				// Only the first entry of LeftImages is shown, and any further left images are
				// dropped. Infragistics draws each image in the node's LeftImages collection.
				var image = node.LeftImages.Count > 0 ? node.LeftImages[0] : (node.HasOverride ? node.Override.NodeAppearance.Image : null) ?? Override.NodeAppearance.Image;
				int index = ImageIndex(image);
				viewNode.ImageIndex = viewNode.SelectedImageIndex = index;
				if (!node.Enabled)
					viewNode.ForeColor = SystemColors.GrayText;
				else
				{
					// A node with its own override takes that override's NodeAppearance whole, and
					// only ForeColor, BackColor and font are applied. Infragistics resolves
					// appearance property by property across node, level and control settings, and
					// applies many more appearance properties.
					var appearance = node.HasOverride ? node.Override.NodeAppearance : Override.NodeAppearance;
					if (!appearance.ForeColor.IsEmpty) viewNode.ForeColor = appearance.ForeColor;
					if (!appearance.BackColor.IsEmpty && appearance.BackColor != Color.Transparent) viewNode.BackColor = appearance.BackColor;
					if (appearance.HasFontData) viewNode.NodeFont = appearance.FontData.CreateFont(Font);
				}
				if (SelectedNodes.Contains(node) && node != activeNode)
				{
					viewNode.BackColor = SystemColors.Highlight;
					viewNode.ForeColor = SystemColors.HighlightText;
				}
				target.Add(viewNode);
				viewNodes[node] = viewNode;
				Fill(viewNode.Nodes, node.Nodes);
				if (node.Expanded)
					viewNode.Expand();
			}
		}

		private int ImageIndex(object image)
		{
			if (image is int && ImageList != null && (int)image >= 0 && (int)image < ImageList.Images.Count)
				image = ImageList.Images[(int)image];
			else if (image is string && ImageList != null && ImageList.Images.ContainsKey((string)image))
				image = ImageList.Images[(string)image];
			var picture = image as Image;
			if (picture == null)
				return -1;
			int index;
			if (!imageIndex.TryGetValue(picture, out index))
			{
				images.Images.Add(picture);
				index = images.Images.Count - 1;
				imageIndex[picture] = index;
			}
			return index;
		}

		private UltraTreeNode NodeOf(TreeNode viewNode) => viewNode?.Tag as UltraTreeNode;

		private bool SetExpanded(TreeNode viewNode, bool expand)
		{
			var node = NodeOf(viewNode);
			if (node == null)
				return true;
			node.Expanded = expand;
			return node.Expanded == expand;
		}

		private void View_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (syncing)
				return;
			var node = NodeOf(e.Node);
			ActiveNode = node;
			if (node == null || Override.SelectionType == SelectType.None)
				return;
			var next = new SelectedNodesCollection();
			bool extended = (Override.SelectionType == SelectType.Extended || Override.SelectionType == SelectType.ExtendedAutoDrag) && (ModifierKeys & Keys.Control) != 0;
			if (extended)
				next.AddRange(SelectedNodes.ToArray());
			if (!next.Contains(node))
				next.Add(node);
			ApplySelection(next);
		}

		private void View_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			var node = NodeOf(e.Node);
			if (node != null && e.Node == view.SelectedNode && (ModifierKeys & Keys.Control) != 0 && (Override.SelectionType == SelectType.Extended || Override.SelectionType == SelectType.ExtendedAutoDrag))
				SetNodeSelected(node, !SelectedNodes.Contains(node));
		}

		private void View_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (syncing)
				return;
			var node = NodeOf(e.Node);
			if (node == null)
				return;
			// A TreeView check box has only two states, so a click here can only produce Checked
			// or Unchecked, and the tri-state styles never show Indeterminate. In Infragistics,
			// nodes with a tri-state check box style can display the indeterminate state.
			node.CheckedState = e.Node.Checked ? CheckState.Checked : CheckState.Unchecked;
			if ((node.CheckedState == CheckState.Checked) != e.Node.Checked)
			{
				syncing = true;
				e.Node.Checked = node.CheckedState == CheckState.Checked;
				syncing = false;
			}
		}

		private void SyncActive()
		{
			TreeNode viewNode;
			if (activeNode != null && viewNodes.TryGetValue(activeNode, out viewNode) && view.SelectedNode != viewNode)
			{
				syncing = true;
				view.SelectedNode = viewNode;
				syncing = false;
			}
		}

		internal void EnsureVisible(UltraTreeNode node)
		{
			if (updateCount == 0 && dirtyPosted)
				Rebuild();
			TreeNode viewNode;
			if (viewNodes.TryGetValue(node, out viewNode))
				viewNode.EnsureVisible();
		}

		internal bool IsEditing(UltraTreeNode node)
		{
			TreeNode viewNode;
			return viewNodes.TryGetValue(node, out viewNode) && viewNode.IsEditing;
		}

		internal Rectangle GetNodeBounds(UltraTreeNode node)
		{
			TreeNode viewNode;
			if (!viewNodes.TryGetValue(node, out viewNode))
				return Rectangle.Empty;
			var bounds = viewNode.Bounds;
			bounds.Offset(view.Left, view.Top);
			return bounds;
		}

		internal void BeginEdit(UltraTreeNode node)
		{
			TreeNode viewNode;
			if (viewNodes.TryGetValue(node, out viewNode))
			{
				view.LabelEdit = true;
				viewNode.BeginEdit();
			}
		}

		/// <summary>Node under a point of the control.</summary>
		public UltraTreeNode GetNodeFromPoint(Point clientPoint) => NodeOf(view.GetNodeAt(clientPoint.X - view.Left, clientPoint.Y - view.Top));

		public UltraTreeNode GetNodeFromPoint(int x, int y) => GetNodeFromPoint(new Point(x, y));

		public override UIElement ElementFromPoint(Point clientPoint)
		{
			var node = GetNodeFromPoint(clientPoint);
			return node == null ? UIElement : new NodeTextUIElement(UIElement, node) { Rect = node.Bounds };
		}

		/// <summary>Carries out a keyboard-like action.</summary>
		public bool PerformAction(UltraTreeAction action, bool shift, bool control)
		{
			var visible = Walk(Nodes, true).ToList();
			int index = activeNode == null ? -1 : visible.IndexOf(activeNode);
			UltraTreeNode target = null;
			switch (action)
			{
				case UltraTreeAction.FirstNode:
				case UltraTreeAction.FirstVisibleNode: target = visible.FirstOrDefault(); break;
				case UltraTreeAction.LastNode: target = visible.LastOrDefault(); break;
				case UltraTreeAction.NextNode:
				case UltraTreeAction.NextVisibleNode: target = index + 1 < visible.Count ? visible[index + 1] : null; break;
				case UltraTreeAction.PrevNode:
				case UltraTreeAction.PrevVisibleNode: target = index > 0 ? visible[index - 1] : null; break;
				case UltraTreeAction.NextPage: target = visible.Count == 0 ? null : visible[Math.Min(visible.Count - 1, index + Math.Max(1, view.VisibleCount))]; break;
				case UltraTreeAction.PrevPage: target = visible.Count == 0 ? null : visible[Math.Max(0, index - Math.Max(1, view.VisibleCount))]; break;
				case UltraTreeAction.ExpandActiveNode: if (activeNode != null) activeNode.Expanded = true; return activeNode != null;
				case UltraTreeAction.CollapseActiveNode: if (activeNode != null) activeNode.Expanded = false; return activeNode != null;
				case UltraTreeAction.ToggleActiveNode: if (activeNode != null) activeNode.Expanded = !activeNode.Expanded; return activeNode != null;
				case UltraTreeAction.ExpandNextNode: target = index + 1 < visible.Count ? visible[index + 1] : null; if (target != null) target.Expanded = true; return target != null;
				case UltraTreeAction.CollapseAll: foreach (var node in Nodes) node.CollapseAll(); return true;
				case UltraTreeAction.ExpandAll: foreach (var node in Nodes) node.ExpandAll(); return true;
				case UltraTreeAction.ToggleCheckbox: if (activeNode != null) activeNode.CheckedState = activeNode.CheckedState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked; return activeNode != null;
				case UltraTreeAction.InViewAndOnScreen: if (activeNode != null) activeNode.BringIntoView(); return activeNode != null;
				case UltraTreeAction.MoveSelectionNextOrPrev: target = index + 1 < visible.Count ? visible[index + 1] : index > 0 ? visible[index - 1] : null; break;
			}
			if (target == null)
				return false;
			ActiveNode = target;
			if (!control)
			{
				var next = new SelectedNodesCollection();
				if (shift) next.AddRange(SelectedNodes.ToArray());
				next.Add(target);
				ApplySelection(next);
			}
			target.BringIntoView();
			return true;
		}

		public bool PerformAction(UltraTreeAction action) => PerformAction(action, false, false);

		/// <summary>Expands every node.</summary>
		public void ExpandAll()
		{
			BeginUpdate();
			foreach (var node in Nodes) node.ExpandAll();
			EndUpdate();
		}

		public void CollapseAll()
		{
			BeginUpdate();
			foreach (var node in Nodes) node.CollapseAll();
			EndUpdate();
		}

		/// <summary>Deletes the selected nodes (BeforeDelete may cancel).</summary>
		public bool DeleteSelectedNodes()
		{
			var nodes = SelectedNodes.ToArray();
			if (nodes.Length == 0)
				return false;
			var args = new BeforeNodesDeletedEventArgs(nodes, false);
			BeforeDelete?.Invoke(this, args);
			if (args.Cancel)
				return false;
			if (args.DisplayPromptMsg && MessageBox.Show(this, string.Format("Delete {0} node(s)?", nodes.Length), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return false;
			foreach (var node in nodes)
				node.Remove();
			return true;
		}
		#endregion
	}
}
