/*
 * Shows a project's category hierarchy as a tree and keeps the tree and the category model in step
 * in both directions. Each node's key is its category's Id string, and every lookup between the
 * two goes through that key. Project and category change events, subscribed in OnProjectChanged,
 * insert, remove, move and relabel nodes. Tree selection events fill SelectedCategories, and
 * changes that callers make to that collection are written back into the tree; _eventsSuspended
 * stops the two paths from feeding each other. Most public commands change only the model and let
 * those events update the tree, setting _isPerformingExternalCall so a single new node gets
 * selected. Drag and drop reorders categories within the tree, and dropping knowledge items or
 * references onto a node assigns that category to them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using ZenlaNia;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Point = System.Drawing.Point;
using Project = ZenlaNia.Citavi.Project;
using Rectangle = System.Drawing.Rectangle;
using Strings = ZenlaNia.Resources.Strings;
using BorderStyle = ZenlaNia.Controls.BorderStyle;
namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
	public class CategoryEditor : CitaviUserControl
	{
		#region Fields
		/// <summary>
		/// Matches the WindowsVista border that InitializeComponent gives the tree; the BorderStyle
		/// property maps between the two enums.
		/// </summary>
		private BorderStyle _borderStyle = BorderStyle.FixedSingle;
		private IContainer components = null;
		/// <summary>
		/// Area of the tree last painted with a drop hint by DrawDragDropInfo. Rectangle.Empty
		/// means nothing is painted; invalidating this area erases the hint.
		/// </summary>
		private Rectangle _dragOverDrawRectangle;
		/// <summary>
		/// True while a category drag started from this tree is running. mainTree_BeforeSelect
		/// cancels selection changes while it is set. DragDrop, DragLeave and a cancelled drag
		/// clear it.
		/// </summary>
		private bool _categoryDragDropInProgress;
		/// <summary>
		/// Re-entrancy guard between mainTree_AfterSelect and selectedCategories_CollectionChanged,
		/// so a selection pushed one way is not echoed back the other way.
		/// </summary>
		private bool _eventsSuspended;
		/// <summary>
		/// Set for the whole duration of a command in this control. The Add branch of
		/// OnProjectAllCategoriesChanged checks it before it selects and reveals a newly inserted
		/// node.
		/// </summary>
		private bool _isPerformingExternalCall;
		/// <summary>
		/// Created on first use by DragOperationLinePen and disposed in Dispose.
		/// </summary>
		private Pen _dragOperationLinePen;
		/// <summary>
		/// Created on first read of SelectedCategories; Dispose detaches its handler only if it
		/// exists.
		/// </summary>
		private NotificationCollection<Category> _selectedCategories;
		private bool _showKnowledgeItemCount;
		private bool _showReferenceCount;
		/// <summary>
		/// One-shot delay timer of 1500 ms, started by DragEnter. When it fires it turns on
		/// auto-scrolling only if the pointer is still over the tree.
		/// </summary>
		private Timer allowAutoDragScrollingTimer;
		public Tree mainTree;
		#endregion
		#region Properties             
		/// <summary>
		///     Gets the active category.
		/// </summary>
		/// <value>The active category.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Category ActiveCategory
		{
			get
			{
				// Without a project there are no categories to resolve node keys against.
				if (Project == null) return null;
				else if (AllowMultipleSelection)
				{
					// In extended selection mode the tree can have selected nodes but no active
					// node. Reading this property then makes the first selected node active, which
					// is a side effect of the getter.
					if (mainTree.ActiveNode == null && mainTree.SelectedNodes.Count > 0) mainTree.ActiveNode = mainTree.SelectedNodes[0];
					if (mainTree.ActiveNode == null) return null;
					// Turns the node key back into a Guid and looks it up. The result is null if
					// the category is no longer in the project.
					return Project.AllCategories.FindId(new Guid(mainTree.ActiveNode.Key));
				}
				else
				{
					// In single selection mode the first selected node decides, not the active
					// node.
					if (mainTree.SelectedNodes.Count == 0) return null;
					return Project.AllCategories.FindId(new Guid(mainTree.SelectedNodes[0].Key));
				}
			}
		}

		/// <summary>
		///     Gets or sets a value indicating whether [allow multiple selection].
		/// </summary>
		/// <value><c>true</c> if [allow multiple selection]; otherwise, <c>false</c>.</value>
		[DefaultValue(true)]
		public bool AllowMultipleSelection
		{
			// No separate field holds this flag; it is read from the tree, and Extended counts as
			// multiple selection.
			get { return mainTree.Override.SelectionType == SelectType.Extended; }
			set
			{
				if (value == AllowMultipleSelection) return;
				if (value) mainTree.Override.SelectionType = SelectType.Extended;
				else mainTree.Override.SelectionType = SelectType.Single;
			}
		}

		/// <summary>
		///     Gets or sets the border style of the category tree.
		/// </summary>
		[DefaultValue(typeof(BorderStyle), "FixedSingle")]
		public BorderStyle BorderStyle
		{
			get { return _borderStyle; }
			set
			{
				if (value == _borderStyle) return;
				_borderStyle = value;
				// Only FixedSingle and None change the tree's border. Any other value is stored
				// but leaves the tree as it was.
				switch (value)
				{
					case BorderStyle.FixedSingle:
						mainTree.BorderStyle = UIElementBorderStyle.WindowsVista;
						break;
					case BorderStyle.None:
						mainTree.BorderStyle = UIElementBorderStyle.None;
						break;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private Pen DragOperationLinePen
		{
			get
			{
				// A 2-pixel gray pen, created once and reused by every drag-over repaint.
				if (_dragOperationLinePen == null) _dragOperationLinePen = new Pen(new SolidBrush(KnownColors.FontGray), 2);
				return _dragOperationLinePen;
			}
		}

		/// <summary>
		///     Gets a value indicating whether this instance is editing label.
		/// </summary>
		/// <value><c>true</c> if this instance is editing label; otherwise, <c>false</c>.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEditingLabel { get; private set; }

		/// <summary>
		///     Gets the selected categories.
		/// </summary>
		/// <value>The selected categories.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NotificationCollection<Category> SelectedCategories
		{
			get
			{
				if (_selectedCategories == null)
				{
					// Creating the collection here attaches selectedCategories_CollectionChanged
					// exactly once, however often the property is read.
					_selectedCategories = new NotificationCollection<Category>(false, false, false, false);
					ObserveSelectedCategories(true);
				}
				return _selectedCategories;
			}
		}

		/// <summary>
		///     Gets the SelectedText.
		/// </summary>        
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SelectedText
		{
			get
			{
				// Reads a property named SelectedText by reflection from the tree's first child
				// control, so the tree must have at least one child control. It returns an empty
				// string when that control has no such property or its value is null.
				var property = mainTree.Controls[0].GetType().GetProperty("SelectedText");
				if (property == null) return string.Empty;
				var value = property.GetValue(mainTree.Controls[0]);
				if (value == null) return string.Empty;
				return value.ToString();
			}
			set
			{
				// Does nothing if the first child control has no SelectedText property.
				var property = mainTree.Controls[0].GetType().GetProperty("SelectedText");
				if (property == null) return;
				property.SetValue(mainTree.Controls[0], value);
			}
		}

		/// <summary>
		///     Gets or sets if the amount of referenced knowledge items is showed
		/// </summary>
		[DefaultValue(false)]
		public bool ShowKnowledgeItemCount
		{
			get { return _showKnowledgeItemCount; }
			set
			{
				if (value == _showKnowledgeItemCount) return;
				_showKnowledgeItemCount = value;

				// Node texts are rebuilt right away so the counts appear or disappear. This is
				// skipped at design time.
				if (!Environment.DesignTime) ResetNodeText();
			}
		}

		/// <summary>
		///     Gets or sets if the amount of references is showed
		/// </summary>
		[DefaultValue(false)]
		public bool ShowReferenceCount
		{
			get { return _showReferenceCount; }
			set
			{
				if (value == _showReferenceCount) return;
				_showReferenceCount = value;
				// Same as ShowKnowledgeItemCount. When both flags are set, GetCategoryText shows
				// the reference count.
				if (!Environment.DesignTime) ResetNodeText();
			}
		}
		#endregion
		#region Constructors
		/// <summary>
		/// Builds the tree and wires its events. Categories are subscribed later, when a project is
		/// assigned through OnProjectChanged.
		/// </summary>
		public CategoryEditor() { InitializeComponent(); } 

		/// <summary>
		/// Of all project settings, only the category caption setting causes node texts to be
		/// rebuilt.
		/// </summary>
		protected override void OnProjectSettingsChanged(ProjectSettingsEventArgs e)
		{
			switch (e.ProjectSettingsType)
			{
				case ProjectSettingsType.CategoryCaption: ResetNodeText(); break;
			}
			base.OnProjectSettingsChanged(e);
		}
		#endregion
		#region Methods
		private UltraTreeNode AddCategory(Category category, TreeNodesCollection parentCollection)
		{
			// Inserts at category.Index so the node order matches the model even when the node
			// goes between existing siblings. The key is the Id string that every GetNodeByKey
			// call here depends on.
			var node = parentCollection.Insert(category.Index, category.Id.ToString(), GetCategoryText(category));
			// Restores the expanded state saved by SaveSettings in the project user settings.
			node.Expanded = Project.ProjectUserSettings.ExpandedCategoryNodes.Contains(category.Id);
			if (category.HasChildren)
			{
				foreach (var subcategory in category.Categories)
				{
					// Recursion through AddSubcategory builds the whole subtree. Only the top node
					// is returned to the caller.
					AddSubcategory(subcategory, node.Nodes);
				}
			}
			return node;
		}

		/// <summary>
		/// Same as AddCategory but returns nothing; it recurses until it reaches categories without
		/// children.
		/// </summary>
		private void AddSubcategory(Category category, TreeNodesCollection parentCollection)
		{
			var node = parentCollection.Insert(category.Index, category.Id.ToString(), GetCategoryText(category));
			node.Expanded = Project.ProjectUserSettings.ExpandedCategoryNodes.Contains(category.Id);
			if (!category.HasChildren) return;
			foreach (var subcategory in category.Categories)
			{
				AddSubcategory(subcategory, node.Nodes);
			}
		}

		/// <summary>
		/// Scrolls the category's node into view. It does nothing for null or for a category that
		/// has no node.
		/// </summary>
		public void BringIntoView(Category category)
		{
			if (category == null) return;
			var node = mainTree.GetNodeByKey(category.Id.ToString());
			if (node == null) return;
			node.BringIntoView();
		}

		/// <summary>
		/// Drops from the selection any node whose Control is null, then applies the remaining
		/// nodes as the selection again. Nothing changes if every selected node still has its
		/// control.
		/// </summary>
		private void CleanupSelectedNodes()
		{
			var selectedNodes = new List<UltraTreeNode>();
			foreach (var node in mainTree.SelectedNodes) selectedNodes.Add(node);
			if (selectedNodes.Exists(node => node.Control == null))
			{
				selectedNodes.RemoveAll(node => node.Control == null);
				mainTree.SelectedNodes.AddRange(selectedNodes, true);
			}
		}

		/// <summary>
		///     Changes the color scheme.
		/// </summary>
		public void ChangeColorScheme(ColorScheme colorScheme)
		{
			// Inside MainForm only the selected-node colours follow the scheme. Elsewhere
			// UltraTreeUtility applies the whole scheme to the tree.
			if (ParentForm is MainForm)
			{
				mainTree.Override.SelectedNodeAppearance.BackColor = colorScheme.DarkDark;
				mainTree.Override.SelectedNodeAppearance.ForeColor = Color.White;
			}
			else UltraTreeUtility.ChangeColorScheme(mainTree, colorScheme);
		}

		/// <summary>
		///     Collapses all.
		/// </summary>
		public void CollapseAll()
		{
			mainTree.CollapseAll();
		}

		/// <summary>
		///     Deletes the selected categories.
		/// </summary>
		public void DeleteSelectedCategories()
		{
			try
			{
				_isPerformingExternalCall = true;
				// Works on a snapshot, because removing categories raises events that rewrite
				// SelectedCategories during the loop.
				var categories = SelectedCategories.ToList();
				if (!categories.Any()) return;
				categories.Sort();
				// Removes every category that has another selected category as an ancestor, since
				// deleting the ancestor takes it along. For example, with 2 and 2.1 selected only
				// 2 is deleted.
				categories.RemoveAll(category => categories.Exists(ancestor => ancestor != category && ancestor.IsAncestorOf(category)));
				DialogResult dialogResult;
				// A single category gets its own wording. The prompt uses warning style with
				// Cancel as the default button when the category has subcategories.
				if (categories.Count == 1)
				{
					var category = categories[0];
					if (category.HasChildren) dialogResult = MessageBox.Show(TopLevelControl, string.Format(Strings.DeleteCategoryWithChildCategories, category), ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
					else dialogResult = MessageBox.Show(TopLevelControl, string.Format(Strings.DeleteCategory, category), ProductName, MessageBoxButtons.OKCancel);
					if (dialogResult != DialogResult.OK) return;
					// A second confirmation appears if the category or any of its descendants
					// still holds references or knowledge items. Cancelling either prompt leaves
					// the model unchanged.
					if (category.GetReferencesDeep().Any() || category.GetKnowledgeItemsDeep().Any())
					{
						dialogResult = MessageBox.Show(TopLevelControl, string.Format(Strings.DeleteCategoryInUse, category.Name), ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
						if (dialogResult != DialogResult.OK) return;
					}
					// Only the model is changed; the tree removes the node when the resulting
					// change event reaches the Remove branch of OnProjectAllCategoriesChanged.
					category.Parent.Categories.Remove(category);
				}
				else
				{
					// For several categories, one prompt covers all of them. Warning style is used
					// if any of them has children.
					dialogResult = categories.Any(category => category.HasChildren) ? MessageBox.Show(TopLevelControl, Strings.DeleteCategoriesWithChildCategories, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) : MessageBox.Show(TopLevelControl, Strings.DeleteCategories, ProductName, MessageBoxButtons.OKCancel);
					if (dialogResult != DialogResult.OK) return;
					if (categories.Any(category => category.GetReferencesDeep().Any() || category.GetKnowledgeItemsDeep().Any()))
					{
						dialogResult = MessageBox.Show(TopLevelControl, Strings.DeleteCategoriesInUse, ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
						if (dialogResult != DialogResult.OK) return;
					}
					foreach (var category in categories) { if (category.Parent != null) category.Parent.Categories.Remove(category); }
				}
			}
			finally
			{
				// Runs on every early return inside the try as well, so the flag never stays set
				// after a cancelled prompt.
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Demotes the selected categories.
		/// </summary>
		public void DemoteSelectedCategories()
		{
			try
			{
				_isPerformingExternalCall = true;
				var selectedCategories = SelectedCategories.ToList();
				// Only the shallowest level among the selected categories is handled. For example,
				// with 1, 1.2 and 3 selected, levels 1 and 2 are present, so 1 and 3 are demoted
				// and 1.2 is ignored.
				var level = int.MaxValue;
				foreach (var category in selectedCategories) { if (category.Level < level) level = category.Level; }
				selectedCategories = selectedCategories.FindAll(category => category.Level == level);
				selectedCategories.Sort();
				// CanDemote is read just before each call, after the earlier demotions in the
				// sorted list have already run.
				foreach (var category in selectedCategories) { if (category.CanDemote) category.Demote(); }
			}
			finally
			{
				_isPerformingExternalCall = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unsubscribes from the project and its categories so their events stop
				// referencing this control. It also clears the public events so subscribers are
				// released.
				if (components != null) components.Dispose();
				if (_dragOperationLinePen != null) _dragOperationLinePen.Dispose();
				if (Project != null) ObserveCategories(false);
				if (_selectedCategories != null) ObserveSelectedCategories(false);
				MergeCategories = null;
				KnowledgeItemsDragDropMoveEffectStarts = null;
				KnowledgeItemsDragDropMoveEffectFinished = null;
				KnowledgeItemsDragDropEffectFinished = null;
			}
			base.Dispose(disposing);
		}

		private void DrawDragDropInfo(CategoryEditorDragDropBag bag, bool alt)
		{
			// With no drop position, only the old hint is erased and nothing new is painted.
			if (bag.Nearest == CategoryEditorDragDropBag.DragOverTargetPosition.None)
			{
				mainTree.Invalidate(_dragOverDrawRectangle);
				return;
			}
			string text;
			Point startPoint, endPoint;
			int indexPlacement;
			switch (bag.Nearest)
			{
				case CategoryEditorDragDropBag.DragOverTargetPosition.Above:
					// UIElement is null for nodes that are not laid out on screen. BringIntoView
					// scrolls them in so their Rect can be read; this pattern repeats throughout
					// the method.
					if (bag.NodeAbove.UIElement == null) bag.NodeAbove.BringIntoView();
					startPoint = new Point(2, bag.NodeAbove.UIElement.Rect.Bottom - 2);
					if (bag.TargetNode.UIElement == null) bag.TargetNode.BringIntoView();
					endPoint = new Point(bag.TargetNode.UIElement.Rect.Right, startPoint.Y);
					// The label shows the 1-based position the category will get after the target.
					// Index + 2 is normal, but Index + 1 is used when the dragged category is an
					// earlier sibling, because its removal shifts the others up. For example, with
					// the target at Index 2: dragged from Index 0 of the same parent the label is
					// 3, and dragged from elsewhere it is 4.
					indexPlacement = bag.TargetCategory.Parent == bag.Categories[0].Parent && bag.TargetCategory.Index > bag.Categories[0].Index ? bag.TargetCategory.Index + 1 : bag.TargetCategory.Index + 2;
					// Root categories show the plain number. Otherwise the parent's classification
					// is prefixed; for example, with parent 1.2 and position 4 the label is 1.2.4.
					if (bag.TargetCategory.IsRootCategory) text = indexPlacement.ToString();
					else text = string.Format("{0}.{1}", bag.TargetCategory.ParentCategory.Classification, indexPlacement.ToString());
					break;
				case CategoryEditorDragDropBag.DragOverTargetPosition.Exact:
					if (bag.TargetNode.UIElement == null) bag.TargetNode.BringIntoView();
					startPoint = new Point(1, bag.TargetNode.UIElement.Rect.Bottom - 2);
					// When the target is expanded and has children, the line reaches the right
					// edge of its first child instead of its own edge.
					if (bag.TargetNode.Expanded && bag.TargetNode.HasNodes)
					{
						if (bag.TargetNode.Nodes[0].UIElement == null) bag.TargetNode.Nodes[0].BringIntoView();
						endPoint = new Point(bag.TargetNode.Nodes[0].UIElement.Rect.Right, startPoint.Y);
					}
					else endPoint = new Point(bag.TargetNode.UIElement.Rect.Right, startPoint.Y);
					// Dropping onto a node makes the category its first child, so the label is the
					// target's classification plus .1. With alt held and a single dragged
					// category, the merge text is shown instead, matching the merge branch in
					// mainTree_DragDrop_CategoryEditorDragDropBag.
					text = alt && bag.Categories.Count == 1 ? Resources.Strings.Merge : bag.TargetCategory.Classification + ".1";
					break;
				default:
					if (bag.TargetNode.UIElement == null) bag.TargetNode.BringIntoView();
					startPoint = new Point(2, bag.TargetNode.UIElement.Rect.Top - 8);
					endPoint = new Point(bag.TargetNode.UIElement.Rect.Right, startPoint.Y);
					// Below inserts before the target, so the position is the target's own 1-based
					// number, Index + 1. It is Index when an earlier sibling under the same parent
					// is the one being dragged.
					indexPlacement = bag.TargetCategory.Parent == bag.Categories[0].Parent && bag.TargetCategory.Index > bag.Categories[0].Index ? bag.TargetCategory.Index : bag.TargetCategory.Index + 1;
					text = bag.TargetCategory.IsRootCategory ? indexPlacement.ToString() : string.Format("{0}.{1}", bag.TargetCategory.ParentCategory.Classification, indexPlacement.ToString());
					break;
			}
			if (bag.TargetNode.UIElement == null) bag.TargetNode.BringIntoView();
			// The rectangle spans from the label's start to just past the line's end and is one
			// node high. It is stored so the next move or the drop can erase exactly this area.
			var rectangle = new Rectangle(startPoint.X, startPoint.Y, endPoint.X + 2, bag.TargetNode.UIElement.Rect.Height);

			// When the hint moves, the old area is invalidated first so no stale drawing remains.
			// An unchanged rectangle is simply painted over again.
			if (_dragOverDrawRectangle != rectangle)
			{
				if (_dragOverDrawRectangle != Rectangle.Empty) mainTree.Invalidate(_dragOverDrawRectangle);
				_dragOverDrawRectangle = rectangle;
			}
			// Draws directly onto the tree's surface. The next paint of that area, triggered by
			// invalidation, removes the hint.
			using (var g = mainTree.CreateGraphics())
			{
				var textRectangle = g.MeasureString(text, mainTree.Font).ToSize();
				g.FillRectangle(new SolidBrush(Color.White), new Rectangle(startPoint, textRectangle));
				g.DrawString(text, mainTree.Font, KnownBrushes.FontGray, startPoint);

				// This switch reuses startPoint as the start of the indicator line. Above and
				// Below indent it 21 pixels past a node's left edge. Exact indents under the first
				// child, or 37 pixels past the target when it shows no children.
				switch (bag.Nearest)
				{
					case CategoryEditorDragDropBag.DragOverTargetPosition.Above:
						if (bag.TargetNode.UIElement == null) bag.TargetNode.BringIntoView();
						var left = bag.TargetNode.UIElement.Rect.Left + 21;
						if (bag.NodeAbove.UIElement == null) bag.NodeAbove.BringIntoView();
						var top = bag.NodeAbove.UIElement.Rect.Bottom + 3;
						startPoint = new Point(left, top);
						break;
					case CategoryEditorDragDropBag.DragOverTargetPosition.Exact:
						// A merge drop draws no line; Point.Empty tells the code below to skip the
						// drawing.
						if (alt) startPoint = Point.Empty;
						else
						{
							if (bag.TargetNode.Expanded && bag.TargetNode.HasNodes)
							{
								if (bag.TargetNode.Nodes[0].UIElement == null) bag.TargetNode.Nodes[0].BringIntoView();
								startPoint = new Point(bag.TargetNode.Nodes[0].UIElement.Rect.Left + 21, startPoint.Y + 5);
							}
							else startPoint = new Point(bag.TargetNode.UIElement.Rect.Left + 37, startPoint.Y + 5);
						}
						break;
					default:
						if (bag.TargetNode.UIElement == null) bag.TargetNode.BringIntoView();
						startPoint = new Point(bag.TargetNode.UIElement.Rect.Left + 21, startPoint.Y + 5);
						break;
				}
				if (startPoint != Point.Empty)
				{
					// The line sits 5 pixels below the label's top. Two short strokes at each end
					// form small chevrons pointing at the endpoints.
					endPoint.Offset(0, 5);
					g.DrawLine(DragOperationLinePen, startPoint, endPoint);
					g.DrawLine(DragOperationLinePen, startPoint.X - 2, startPoint.Y - 3, startPoint.X, startPoint.Y);
					g.DrawLine(DragOperationLinePen, startPoint.X - 2, startPoint.Y + 2, startPoint.X, startPoint.Y);
					g.DrawLine(DragOperationLinePen, endPoint.X + 2, endPoint.Y - 3, endPoint.X, endPoint.Y);
					g.DrawLine(DragOperationLinePen, endPoint.X + 2, endPoint.Y + 2, endPoint.X, endPoint.Y);
				}
			}
		}

		/// <summary>
		/// Used when the pointer is not over any node. It finds the visible node just above and
		/// just below the pointer and stores them in the bag.
		/// </summary>
		private void FindNearestNodes(Point point, CategoryEditorDragDropBag bag)
		{
			if (mainTree.Nodes.Count == 0) return;
			// A pointer above the first node gets that node as NodeBelow and as target, with no
			// NodeAbove.
			if (point.Y < mainTree.Nodes[0].Bounds.Top)
			{
				bag.NodeBelow = mainTree.Nodes[0];
				bag.TargetNode = bag.NodeBelow;
				return;
			}
			var node = mainTree.Nodes[0];
			// Walks the visible nodes in order. Each band runs from the top of a node to the
			// bottom of the next one across the tree's full width, and the first band holding the
			// point gives the pair. If the walk runs out of nodes, the pointer is below everything
			// and the last visible node becomes NodeAbove. The cost grows with the number of
			// visible nodes and is paid on every drag-over event.
			while (true)
			{
				var sib = node.NextVisibleNode;
				if (sib == null)
				{
					bag.NodeAbove = node;
					return;
				}
				var bounds = new Rectangle(0, node.Bounds.Top, mainTree.Width, sib.Bounds.Bottom - node.Bounds.Top);
				if (bounds.Contains(point))
				{
					bag.NodeAbove = node;
					bag.NodeBelow = sib;
					return;
				}
				node = sib;
			}
		}

		private CategoryEditorDragDropBag FillCategoryEditorDragDropBag(DragEventArgs e)
		{
			var bag = e.Data.GetData(typeof(CategoryEditorDragDropBag)) as CategoryEditorDragDropBag;
			// Returns null for data from another project or for an empty category list. Both
			// callers treat null as no drop.
			if (bag == null || bag.Project != Project || bag.Categories == null || !bag.Categories.Any()) return null;
			// Converts the drag event's screen coordinates into tree client coordinates for hit
			// testing.
			var screenPoint = mainTree.PointToClient(new Point(e.X, e.Y));
			// A pointer directly over a node means Exact, which makes the dragged categories
			// children of that node.
			var targetNode = mainTree.GetNodeFromPoint(screenPoint);
			if (targetNode == null)
			{
				FindNearestNodes(screenPoint, bag);
				// Both neighbours stay null only when the tree has no nodes, since
				// FindNearestNodes sets at least NodeAbove otherwise.
				if (bag.NodeAbove == null && bag.NodeBelow == null)
				{
					bag.Nearest = CategoryEditorDragDropBag.DragOverTargetPosition.None;
					return bag;
				}
				// Only a node below means the pointer is above the first node, so the drop goes
				// before it.
				if (bag.NodeAbove == null)
				{
					bag.Nearest = CategoryEditorDragDropBag.DragOverTargetPosition.Below;
					bag.TargetNode = bag.NodeBelow;
					return bag;
				}
				// Only a node above means the pointer is below the last visible node. Above is set
				// here, and the level check that follows may still move the target up.
				if (bag.NodeBelow == null)
				{
					bag.Nearest = CategoryEditorDragDropBag.DragOverTargetPosition.Above;
					bag.TargetNode = bag.NodeAbove;
				}
				// Below a collapsed node that is last among its siblings, the pointer's horizontal
				// position picks the level. The walk climbs parents until it reaches a node whose
				// left edge plus 21 scaled pixels lies left of the pointer, or a root node, and
				// drops after that node. For example, with the pointer at the far left under the
				// last child of the last root, the root becomes the target.
				if (!bag.NodeAbove.Expanded && bag.NodeAbove.GetSibling(NodePosition.Next) == null)
				{
					var node = bag.NodeAbove;
					while (true)
					{
						if (node.UIElement == null) node.BringIntoView();
						var levelOffset = node.UIElement.Rect.X + 21.ScaleX();
						if (node.IsRootLevelNode || screenPoint.X > levelOffset)
						{
							bag.Nearest = CategoryEditorDragDropBag.DragOverTargetPosition.Above;
							bag.TargetNode = node;
							return bag;
						}
						node = node.Parent;
					}
				}
				// With no node below and the level walk not applicable, the Above target set
				// earlier stands.
				if (bag.NodeBelow == null)
				{
					return bag;
				}
				// Between two nodes, the drop goes before the lower one.
				bag.Nearest = CategoryEditorDragDropBag.DragOverTargetPosition.Below;
				bag.TargetNode = bag.NodeBelow;
			}
			else
			{
				bag.TargetNode = targetNode;
				bag.Nearest = CategoryEditorDragDropBag.DragOverTargetPosition.Exact;
			}
			return bag;
		}

		private bool IsValidMove(CategoryEditorDragDropBag bag)
		{
			if (bag.TargetCategory == null) return false;
			// A category cannot be dropped onto itself or into its own subtree, because that would
			// make it its own ancestor. Every dragged category is checked.
			if (bag.Categories.Any(category => bag.TargetCategory == category || category.IsAncestorOf(bag.TargetCategory))) return false;
			// Exact is always allowed once the ancestor check has passed. Above is allowed as
			// well, because it falls through to the final return.
			switch (bag.Nearest)
			{
				case CategoryEditorDragDropBag.DragOverTargetPosition.Exact:
					return true;
				case CategoryEditorDragDropBag.DragOverTargetPosition.Below:
					// Dropping the first dragged category just before its own next sibling would
					// leave it where it is. For example, a category at Index 3 dropped before its
					// sibling at Index 4 is rejected. Only the first dragged category is checked.
					if (bag.Categories[0].Parent == bag.TargetCategory.Parent && bag.Categories[0].Index == bag.TargetCategory.Index - 1)
					{
						return false;
					}
					return true;
			}
			return true;
		}

		/// <summary>
		///     Expands all.
		/// </summary>
		public void ExpandAll()
		{
			mainTree.ExpandAll();
			// Scrolls back to the active node, because expanding everything can push it out of
			// view.
			if (mainTree.ActiveNode != null) mainTree.ActiveNode.BringIntoView();
		}

		/// <summary>
		///     Exports the categories to conceptDraw.
		/// </summary>
		public void ExportToConceptDraw()
		{
			if (Project == null) return;
			try
			{
				_isPerformingExternalCall = true;
				// All exports follow the same pattern: wait cursor, a save dialog, the export, and
				// a success message. Any exception is sent to telemetry and shown as a warning.
				// The finally block also runs when the dialog is cancelled, restoring the cursor
				// and clearing the flag.
				TopLevelControl.Cursor = Cursors.WaitCursor;
				string path;
				using (var dialog = new SaveFileDialog())
				{
					dialog.Filter = Strings.ConceptDrawExportDialogFilter;
					// Cancelling returns through the finally block, so nothing is written.
					if (dialog.ShowDialog(TopLevelControl) != DialogResult.OK) return;
					path = dialog.FileName;
				}
				TopLevelControl.Cursor = Cursors.WaitCursor;
				ConceptDrawExport.ExportCategories(path, Project);
				MessageBox.Show(TopLevelControl, Strings.MindManagerExportSuccessful, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				TopLevelControl.Cursor = Cursors.Default;
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Exports to free mind.
		/// </summary>
		public void ExportToFreeMind()
		{
			if (Project == null) return;
			try
			{
				_isPerformingExternalCall = true;
				TopLevelControl.Cursor = Cursors.WaitCursor;
				string path;
				using (var dialog = new SaveFileDialog())
				{
					dialog.Filter = Resources.Strings.FreeMindDialogFilter;
					if (dialog.ShowDialog(TopLevelControl) != DialogResult.OK) return;
					path = dialog.FileName;
				}
				TopLevelControl.Cursor = Cursors.WaitCursor;
				FreeMindExport.ExportCategories(path, Project);
				MessageBox.Show(TopLevelControl, Resources.Strings.MindManagerExportSuccessful, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				TopLevelControl.Cursor = Cursors.Default;
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Exports to mind manager.
		/// </summary>
		public void ExportToMindManager()
		{
			if (Project == null) return;
			try
			{
				_isPerformingExternalCall = true;
				TopLevelControl.Cursor = Cursors.WaitCursor;
				string path;
				using (var dialog = new SaveFileDialog())
				{
					dialog.Filter = FileDialogFilters.MPX;
					if (dialog.ShowDialog(TopLevelControl) != DialogResult.OK) return;
					path = dialog.FileName;
				}
				TopLevelControl.Cursor = Cursors.WaitCursor;
				MindManagerExport.ExportCategories(path, Project);
				MessageBox.Show(TopLevelControl, Resources.Strings.MindManagerExportSuccessful, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				TopLevelControl.Cursor = Cursors.Default;
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Exports to word.
		/// </summary>
		public void ExportToWord()
		{
			// Unlike the other exports, this one checks TopLevelControl up front and records a
			// telemetry trace for each missing precondition.
			if (Project == null) { Telemetry.TrackTrace("Project is NULL", SeverityLevel.Warning); return; }
			if (TopLevelControl == null) { Telemetry.TrackTrace("TopLevelControl is NULL", SeverityLevel.Warning); return; }
			try
			{
				_isPerformingExternalCall = true;
				TopLevelControl.Cursor = Cursors.WaitCursor;
				string path;
				CompositionFileFormat fileFormat;
				using (var dialog = new SaveFileDialog())
				{
					dialog.Filter = FileDialogFilters.Word;
					dialog.DefaultExt = ".docx";
					if (dialog.ShowDialog(TopLevelControl) != DialogResult.OK) return;
					path = dialog.FileName;
					// Picks CompositionFileFormat.Word only for a .doc extension, compared without
					// regard to case. The .docx default and any other extension get WordFlatXml.
					fileFormat = Path.GetExtension(path).Equals(".doc", StringComparison.OrdinalIgnoreCase) ? CompositionFileFormat.Word : CompositionFileFormat.WordFlatXml;
				}
				TopLevelControl.Cursor = Cursors.WaitCursor;
				WordProcessorCategoryExport.ExportCategoriesToWordProcessorFile(Project, path, fileFormat);
				MessageBox.Show(TopLevelControl, Resources.Strings.ExportSuccessful, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				// After the success message, the exported file is opened through
				// Program.StartProcessSafe.
				Program.StartProcessSafe(TopLevelControl, path);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				TopLevelControl.Cursor = Cursors.Default;
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Exports to writer.
		/// </summary>
		public void ExportToWriter()
		{
			if (Project == null) return;
			try
			{
				_isPerformingExternalCall = true;
				TopLevelControl.Cursor = Cursors.WaitCursor;
				string path;
				// The format is fixed whatever extension the user types.
				const CompositionFileFormat fileFormat = CompositionFileFormat.Odt;
				using (var dialog = new SaveFileDialog())
				{
					dialog.Filter = FileDialogFilters.Writer;
					dialog.DefaultExt = ".odt";
					if (dialog.ShowDialog(TopLevelControl) != DialogResult.OK) return;
					path = dialog.FileName;
				}
				TopLevelControl.Cursor = Cursors.WaitCursor;
				WordProcessorCategoryExport.ExportCategoriesToWordProcessorFile(Project, path, fileFormat);
				MessageBox.Show(TopLevelControl, Resources.Strings.ExportSuccessful, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				Process.Start(path);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				TopLevelControl.Cursor = Cursors.Default;
				_isPerformingExternalCall = false;
			}
		}

		private string GetCategoryText(Category category)
		{
			// The reference count wins when both flags are set. A zero count shows the bare full
			// name. For example, 4 references show as "Methods (4)" and none as "Methods".
			if (_showReferenceCount)
			{
				if (!category.References.Any()) return category.FullName;
				return string.Format("{0} ({1})", category.FullName, category.References.Count);
			}
			if (_showKnowledgeItemCount)
			{
				if (!category.KnowledgeItems.Any()) return category.FullName;
				// Counts only knowledge items that pass ExcludeSubheadingsFilter.
				return string.Format("{0} ({1})", category.FullName, category.KnowledgeItems.Count(ZenlaNia.Citavi.Settings.KnowledgeItemFilter.ExcludeSubheadingsFilter));
			}
			return category.FullName;
		}

		/// <summary>
		///     Imports categories from another Citavi project.
		/// </summary>
		public async Task ImportFromCitaviProject()
		{
			if (Project == null) return;
			try
			{
				// The flag stays set across both awaits until the outer finally block.
				_isPerformingExternalCall = true;
				// Does nothing unless the control sits in a ProjectShellForm, which supplies the
				// source-project configuration.
				if (TopLevelControl is ProjectShellForm activeProjectForm)
				{
					var configuration = await activeProjectForm.ProjectShell.GetDesktopConfigurationForListImport(activeProjectForm, ProjectType.DesktopSQLite);
					if (configuration != null)
					{
						try
						{
							TopLevelControl.Cursor = Cursors.WaitCursor;
							var activeProjectCategoriesCount = Project.AllCategories.Count;
							var numberOfImportedCategories = 0;
							// Runs the import behind a progress dialog. The returned categories
							// are then added at root level.
							var categories = await GenericProgressDialog.RunTask(activeProjectForm, CitaviProjectImport.ImportCategoriesAsync, configuration, Project);
							if (categories.Any())
							{
								Project.Categories.AddRange(categories);
								// The number reported is the growth of
								// Project.AllCategories.Count, not the number of returned roots.
								numberOfImportedCategories = Project.AllCategories.Count - activeProjectCategoriesCount;
							}
							// Rebuilds the whole tree after a successful import instead of relying
							// on the per-insert events.
							if (numberOfImportedCategories > 0) Reset();
							if (numberOfImportedCategories == 0) { MessageBox.Show(TopLevelControl, Resources.Strings.NoCategoriesInThisCitaviProject, TopLevelControl.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information); }
							else
							{
								var message = StringUtility.FormatSmart(Resources.Strings.CategoryImportSuccessful_Smart, numberOfImportedCategories);
								MessageBox.Show(TopLevelControl, message, TopLevelControl.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
						finally
						{
							TopLevelControl.Cursor = Cursors.Default;
						}
					}
				}
			}
			catch (NotConnectedToCloudException)
			{
				MessageBox.Show(this, Resources.Strings.NoInternetConnection, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(TopLevelControl, exception.Message, TopLevelControl.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Imports categories from ConceptDraw file.
		/// </summary>
		public void ImportFromConceptDraw()
		{
			if (Project == null) return;
			try
			{
				_isPerformingExternalCall = true;
				string path;
				using (var dialog = new OpenFileDialog())
				{
					dialog.Filter = Resources.Strings.ConceptDrawDialogFilter;
					if (dialog.ShowDialog(TopLevelControl) != DialogResult.OK) return;
					path = dialog.FileName;
				}
				TopLevelControl.Cursor = Cursors.WaitCursor;
				var categoryImport = new ConceptDrawCategoryImport(Project);
				// Only the count returned by Import is used here, to choose between the no-result
				// message and the success message.
				var numberOfImportedCategories = categoryImport.Import(path);
				if (numberOfImportedCategories == 0)
				{
					MessageBox.Show(TopLevelControl, Resources.Strings.FreeMindNoCategoriesImported, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					var message = StringUtility.FormatSmart(Resources.Strings.CategoryImportSuccessful_Smart, numberOfImportedCategories);
					MessageBox.Show(TopLevelControl, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				TopLevelControl.Cursor = Cursors.Default;
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Imports categories from FreeMind file.
		/// </summary>
		public void ImportFromFreeMind()
		{
			if (Project == null) return;
			try
			{
				_isPerformingExternalCall = true;
				string path;
				using (var dialog = new OpenFileDialog())
				{
					dialog.Filter = Resources.Strings.FreeMindDialogFilter;
					if (dialog.ShowDialog(TopLevelControl) != DialogResult.OK) return;
					path = dialog.FileName;
				}
				TopLevelControl.Cursor = Cursors.WaitCursor;
				var categoryImport = new FreeMindCategoryImport(Project);
				var numberOfImportedCategories = categoryImport.Import(path);
				if (numberOfImportedCategories == 0)
				{
					MessageBox.Show(TopLevelControl, Resources.Strings.FreeMindNoCategoriesImported, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					var message = StringUtility.FormatSmart(Resources.Strings.CategoryImportSuccessful_Smart, numberOfImportedCategories);
					MessageBox.Show(TopLevelControl, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				TopLevelControl.Cursor = Cursors.Default;
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Imports categories from MPX file.
		/// </summary>
		public void ImportFromMindManager()
		{
			if (Project == null) return;
			try
			{
				_isPerformingExternalCall = true;
				string path;
				using (var dialog = new OpenFileDialog())
				{
					dialog.Filter = FileDialogFilters.MindManager;
					if (dialog.ShowDialog(TopLevelControl) != DialogResult.OK) return;
					path = dialog.FileName;
				}
				TopLevelControl.Cursor = Cursors.WaitCursor;
				var categoryImport = new MindManagerCategoryImport(Project);
				var numberOfImportedCategories = categoryImport.Import(path);
				if (numberOfImportedCategories == 0)
				{
					MessageBox.Show(TopLevelControl, Resources.Strings.MindManagerNoCategoriesImported, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					var message = StringUtility.FormatSmart(Resources.Strings.CategoryImportSuccessful_Smart, numberOfImportedCategories);
					MessageBox.Show(TopLevelControl, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				TopLevelControl.Cursor = Cursors.Default;
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Imports categories from Word document.
		/// </summary>
		public void ImportFromWordDocument()
		{
			if (Project == null) return;
			try
			{
				_isPerformingExternalCall = true;
				string path;
				using (var dialog = new OpenFileDialog())
				{
					dialog.Filter = FileDialogFilters.Word;
					// When the working directory is the installation folder, the dialog starts in
					// the user's documents folder instead.
					if (System.Environment.CurrentDirectory == Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Installation))
					{
						dialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
					}
					if (dialog.ShowDialog(this) != DialogResult.OK) return;
					path = dialog.FileName;
				}
				TopLevelControl.Cursor = Cursors.WaitCursor;
				// The returned list holds the top-level categories built from the document.
				// Nothing is added when it is empty.
				var categories = WordProcessorCategoryImport.ImportCategoriesFromWordProcessorFile(Project, path);
				if (!categories.Any()) { MessageBox.Show(TopLevelControl, Resources.Strings.NoOutlineLevelsInThisWordDocument, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information); }
				else
				{
					Project.Categories.AddRange(categories);
					// The count covers the roots plus all their descendants. For example, 2
					// headings with 3 subheadings each give 2 + 6 = 8.
					var numberOfImportedCategories = categories.Count;
					foreach (var category in categories) numberOfImportedCategories += category.GetCategoriesDeep().Count;
					var message = StringUtility.FormatSmart(Resources.Strings.CategoryImportSuccessful_Smart, numberOfImportedCategories);
					MessageBox.Show(TopLevelControl, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				TopLevelControl.Cursor = Cursors.Default;
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Imports categories from Writer document.
		/// </summary>
		public void ImportFromWriter()
		{
			if (Project == null) return;
			try
			{
				_isPerformingExternalCall = true;
				string path;
				using (var dialog = new OpenFileDialog())
				{
					dialog.Filter = FileDialogFilters.Writer;
					if (System.Environment.CurrentDirectory == Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Installation))
					{
						dialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
					}
					if (dialog.ShowDialog(TopLevelControl) != DialogResult.OK) return;
					path = dialog.FileName;
				}
				TopLevelControl.Cursor = Cursors.WaitCursor;
				var categories = WordProcessorCategoryImport.ImportCategoriesFromWordProcessorFile(Project, path);
				if (!categories.Any()) { MessageBox.Show(TopLevelControl, Resources.Strings.NoOutlineLevelsInThisWriterDocument, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information); }
				else
				{
					Project.Categories.AddRange(categories);
					var numberOfImportedCategories = categories.Count;
					// Counted the same way as in ImportFromWordDocument: roots plus every
					// descendant.
					foreach (var category in categories) numberOfImportedCategories += category.GetCategoriesDeep().Count;
					var message = StringUtility.FormatSmart(Resources.Strings.CategoryImportSuccessful_Smart, numberOfImportedCategories);
					MessageBox.Show(TopLevelControl, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(TopLevelControl, exception.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				TopLevelControl.Cursor = Cursors.Default;
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Merges the selected categories.
		/// </summary>
		public void MergeSelectedCategories()
		{
			try
			{
				_isPerformingExternalCall = true;
				// The first two selected categories are suggested as source and target. With one
				// selected the target is null, and with none both are null; the dialog lets the
				// user choose.
				var source = !SelectedCategories.Any() ? null : SelectedCategories[0];
				var target = SelectedCategories.Count < 2 ? null : SelectedCategories[1];
				if (!(TopLevelControl is ProjectShellForm projectForm)) return;
				using (var dialog = new MergeItemsDialog(projectForm))
				{
					dialog.MergeCategories(source, target);
					if (dialog.ShowDialog(this) != DialogResult.OK) return;
					source = (Category)dialog.Source;
					target = (Category)dialog.Target;
					// The merge happens only after OK and only when both sides are set. The source
					// is merged into the target.
					if (source != null && target != null) target.Merge(source);
				}
			}
			finally
			{
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Moves the selected categories down.
		/// </summary>
		public void MoveSelectedCategoriesDown()
		{
			try
			{
				// Returns before the flag is set, so an empty selection changes nothing.
				if (SelectedCategories == null || !SelectedCategories.Any()) return;
				var selectedCategories = SelectedCategories.ToList();
				_isPerformingExternalCall = true;
				var level = int.MaxValue;
				// As in DemoteSelectedCategories, only the selected categories on the shallowest
				// level are moved.
				foreach (var category in selectedCategories) { if (category.Level < level) level = category.Level; }
				selectedCategories = selectedCategories.FindAll(category => category.Level == level);
				selectedCategories.Sort();
				if (!selectedCategories.Any())
				{
					Telemetry.TrackTrace("No selected categories at level to move.", SeverityLevel.Warning, new System.ValueTuple<string, object>("Level", level));
					return;
				}
				// The sibling just after the last selected category becomes the anchor, and the
				// block is placed after it. For example, with siblings 0 to 4 and 1 and 2
				// selected, the anchor is sibling 3 and the order becomes 0, 3, 1, 2, 4.
				var insertAfterIndex = selectedCategories[selectedCategories.Count - 1].Index + 1;
				var parent = selectedCategories[selectedCategories.Count - 1].Parent;
				if (parent == null) { Telemetry.TrackTrace("Parent must not be NULL", SeverityLevel.Warning); return; }
				var siblingCategories = parent.Categories;
				if (siblingCategories == null || !siblingCategories.Any()) { Telemetry.TrackTrace("iblingCategories must not be NULL or empty", SeverityLevel.Warning); return; }
				// When the last selected category is already the last sibling, no anchor exists; a
				// trace is recorded and nothing moves.
				if (insertAfterIndex > siblingCategories.Count - 1) { Telemetry.TrackTrace("Index for InsertAfterCategory too large", SeverityLevel.Warning); return; }
				var insertAfterCategory = siblingCategories[insertAfterIndex];
				siblingCategories.MoveRange(selectedCategories, insertAfterCategory);
			}
			finally
			{
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Moves the selected categories up.
		/// </summary>
		public void MoveSelectedCategoriesUp()
		{
			try
			{
				if (SelectedCategories == null || !SelectedCategories.Any()) return;
				var selectedCategories = SelectedCategories.ToList();
				_isPerformingExternalCall = true;
				var level = int.MaxValue;
				foreach (var category in selectedCategories) { if (category.Level < level) level = category.Level; }
				selectedCategories = selectedCategories.FindAll(category => category.Level == level);
				selectedCategories.Sort();
				if (!selectedCategories.Any())
				{
					Telemetry.TrackTrace("No selected categories at level to move", SeverityLevel.Warning, new System.ValueTuple<string, object>("level", level));
					return;
				}
				// The sibling two places before the first selected category is the anchor. For
				// example, with 2 and 3 selected the anchor is sibling 0, giving 0, 2, 3, 1, 4.
				var insertAfterIndex = selectedCategories[0].Index - 2;
				var parent = selectedCategories[0].Parent;
				if (parent == null) { Telemetry.TrackTrace("Parent must not be NULL", SeverityLevel.Warning); return; }
				var siblingCategories = parent.Categories;
				if (siblingCategories == null || !siblingCategories.Any()) { Telemetry.TrackTrace("SiblingCategories must not be NULL or empty", SeverityLevel.Warning); return; }
				if (insertAfterIndex > siblingCategories.Count - 2) { Telemetry.TrackTrace("Index for InsertAfterCategory too large", SeverityLevel.Warning); return; }
				// When the first selected category is at Index 1 or 0, the value is negative and
				// null is passed to MoveRange as the anchor.
				var insertAfterCategory = insertAfterIndex < 0 ? null : siblingCategories[insertAfterIndex];
				siblingCategories.MoveRange(selectedCategories, insertAfterCategory);
			}
			finally
			{
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Creates and inserts new category
		/// </summary>
		public void NewCategory()
		{
			if (Project == null) return;
			try
			{
				_isPerformingExternalCall = true;
				// With no active category, the new one goes at the end of the root level.
				// Otherwise it is inserted right after the active category among its siblings.
				if (ActiveCategory == null) Project.Categories.Add(Resources.Strings.NewCategory);
				else ActiveCategory.Parent.Categories.Insert(ActiveCategory.Index + 1, Resources.Strings.NewCategory, false);
				// The Add branch of OnProjectAllCategoriesChanged has made the single new node
				// active because the flag is set. That is why label editing here starts on the new
				// category.
				RenameActiveNode();
			}
			finally
			{
				_isPerformingExternalCall = false;
			}
		}

		/// <summary>
		///     Creates and inserts new subcategory under the focused category
		/// </summary>
		public void NewSubcategory()
		{
			if (Project == null) return;
			try
			{
				_isPerformingExternalCall = true;
				// The new category becomes the last child of the active category, or a root
				// category when none is active.
				if (ActiveCategory == null) Project.Categories.Add(Resources.Strings.NewCategory);
				else ActiveCategory.Categories.Add(Resources.Strings.NewCategory, false);
				RenameActiveNode();
			}
			finally
			{
				_isPerformingExternalCall = false;
			}
		}

		private void ObserveCategories(bool start)
		{
			// Used with false before the project changes or on disposal, and with true after. The
			// calls must be paired, or each category ends up with its handler attached twice. The
			// ToList snapshot keeps the loop independent of later changes to the collection.
			if (start) Project.CategoriesChanged += Project_CategoriesChanged;
			else Project.CategoriesChanged -= Project_CategoriesChanged;
			foreach (var category in Project.AllCategories.ToList()) { if (start) category.PropertyChanged += Category_PropertyChanged; else category.PropertyChanged -= Category_PropertyChanged; }
		}

		/// <summary>
		/// Covers a category added or removed later, together with its whole subtree, which
		/// ObserveCategories never saw.
		/// </summary>
		private void ObserveCategoryPropertyChanged(Category category, bool start)
		{
			if (start) category.PropertyChanged += Category_PropertyChanged;
			else category.PropertyChanged -= Category_PropertyChanged;
			foreach (var subcategory in category.GetCategoriesDeep()) { if (start) subcategory.PropertyChanged += Category_PropertyChanged; else subcategory.PropertyChanged -= Category_PropertyChanged; }
		}

		private void ObserveSelectedCategories(bool start)
		{
			if (start) _selectedCategories.CollectionChanged += selectedCategories_CollectionChanged;
			else _selectedCategories.CollectionChanged -= selectedCategories_CollectionChanged;
		}

		/// <summary>
		///     Called when [project all categories changed].
		/// </summary>
		/// <param name="e">The <see cref="ZenlaNia.Citavi.Shell.Controls.Editors.ProjectCategoriesEventArgs" /> instance containing the event data.</param>
		protected virtual void OnProjectAllCategoriesChanged(ProjectCategoriesEventArgs e)
		{
			// BeginUpdate is called only if the tree is not already updating, so a nested call
			// does not end an outer update early.
			var wasUpdating = mainTree.IsUpdating;
			try
			{
				if (!wasUpdating) mainTree.BeginUpdate();
				switch (e.CollectionChangedEventArgs.ChangeType)
				{
					case CollectionChangeType.Add:
						TreeNodesCollection nodes;
						// A parent that is the project means root nodes. A parent category without
						// a node means nothing is shown for it, and the event is ignored.
						if (e.Parent is Project) nodes = mainTree.Nodes;
						else
						{
							if (!(e.Parent is Category parentCategory)) return;
							var parent = mainTree.GetNodeByKey(parentCategory.Id.ToString());
							if (parent == null) return;
							nodes = parent.Nodes;
						}
						UltraTreeNode lastNode = null;
						foreach (var category in e.CollectionChangedEventArgs.Records.Select(record => record.Item))
						{
							// AddCategory inserts each record's whole subtree. Each new subtree is
							// subscribed for property changes so its counts stay current.
							lastNode = AddCategory(category, nodes);
							RefreshNodeText(lastNode, category);
							ObserveCategoryPropertyChanged(category, true);
						}
						// Every node's text is rebuilt, since inserting a category can change the
						// text of nodes after it.
						ResetNodeText();
						// Only for a single category added by a command in this control: the node
						// is revealed, made active, expanded and made the only selection.
						if (lastNode != null && _isPerformingExternalCall)
						{
							if (e.CollectionChangedEventArgs.Records.Count() == 1)
							{
								lastNode.BringIntoView();
								mainTree.ActiveNode = lastNode;
								lastNode.ExpandAll();
								mainTree.SelectedNodes.AddRange(new[] { lastNode }, true);
								lastNode.Selected = true;
							}
						}
						break;
					case CollectionChangeType.Change:
						foreach (var category in e.CollectionChangedEventArgs.Records.Select(record => record.Item))
						{
							var node = mainTree.GetNodeByKey(category.Id.ToString());
							if (node == null) continue;
							RefreshNodeText(node, category);
						}
						break;
					case CollectionChangeType.Remove:
						// Tree events are off while the selection is trimmed and nodes are
						// removed, so AfterSelect does not rewrite SelectedCategories midway. The
						// previous state is restored in the finally block.
						var eventsEnabled = mainTree.EventManager.AllEventsEnabled;
						UltraTreeNode siblingNode;
						try
						{
							mainTree.EventManager.AllEventsEnabled = false;
							siblingNode = null;
							var categories = e.CollectionChangedEventArgs.Records.Select(record => record.Item);
							var selectedNodes = new List<UltraTreeNode>();
							foreach (var node in mainTree.SelectedNodes) selectedNodes.Add(node);
							// Removes from the selection each node that is a removed category or a
							// descendant of one, and keeps the rest selected.
							selectedNodes.RemoveAll(node => categories.Any(category => category.Id == new Guid(node.Key) || category.GetCategoriesDeep().Exists(subcategory => subcategory.Id == new Guid(node.Key))));
							mainTree.SelectedNodes.AddRange(selectedNodes, true);
							foreach (var category in categories)
							{
								ObserveCategoryPropertyChanged(category, false);
								var node = mainTree.GetNodeByKey(category.Id.ToString());
								if (node == null) continue;
								// Keeps the sibling after the last removed node as the point from
								// which node texts are renumbered.
								siblingNode = node.GetSibling(NodePosition.Next);
								node.Remove();
							}
							if (siblingNode != null)
							{
								if (e.CollectionChangedEventArgs.Records.Count() == 1)
								{
									// A single removal only rebuilds the texts from that sibling
									// to the end of its collection. Several removals rebuild every
									// node's text.
									for (var i = siblingNode.Index; i < siblingNode.ParentNodesCollection.Count; i++)
									{
										ResetNodeText(siblingNode.ParentNodesCollection[i]);
									}
								}
								else
								{
									ResetNodeText();
								}
							}
						}
						finally
						{
							mainTree.EventManager.AllEventsEnabled = eventsEnabled;
						}
						try
						{
							// The suspension keeps selectedCategories_CollectionChanged from
							// applying the rebuilt selection back to the tree.
							_eventsSuspended = true;
							// Outside MainForm, an empty selection falls back to the active node
							// or else the first node. Inside MainForm this happens only for its
							// two category editors while a category filter is active, and the
							// filter set is cleared if the tree has become empty.
							if (mainTree.SelectedNodes.Count == 0)
							{
								if (!(TopLevelControl is MainForm mainForm))
								{
									if (mainTree.ActiveNode != null) { mainTree.ActiveNode.Selected = true; }
									else if (mainTree.Nodes.Count > 0) { mainTree.Nodes[0].Selected = true; }
								}
								else
								{
									if (this == mainForm.referenceEditorCategoriesEditor && mainForm.ReferenceEditorFilterSet.Filters.Any(f => f.FilterTypeInternal == ReferenceFilterTypeInternal.Category))
									{
										if (mainTree.ActiveNode != null) { mainTree.ActiveNode.Selected = true; }
										else if (mainTree.Nodes.Count > 0) { mainTree.Nodes[0].Selected = true; }
										else { mainForm.ReferenceEditorFilterSet.Filters.Clear(); }
									}
									else if (this == mainForm.knowledgeOrganizerCategoriesEditor && mainForm.KnowledgeOrganizerFilterSet.Filters.Any(f => f.FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category))
									{
										if (mainTree.ActiveNode != null) { mainTree.ActiveNode.Selected = true; }
										else if (mainTree.Nodes.Count > 0) { mainTree.Nodes[0].Selected = true; }
										else { mainForm.KnowledgeOrganizerFilterSet.Filters.Clear(); }
									}
								}
							}
							// SelectedCategories is rebuilt from the nodes that are still selected
							// after the removal.
							var activeCategories = new List<Category>();
							foreach (var node in mainTree.SelectedNodes)
							{
								var category = Project.AllCategories.FindId(new Guid(node.Key));
								if (category != null) activeCategories.Add(category);
							}
							SelectedCategories.ReplaceBy(activeCategories);
						}
						finally
						{
							_eventsSuspended = false;
						}
						break;
					case CollectionChangeType.Reset:
						var selectionEventsEnabled = mainTree.EventManager.AllEventsEnabled;
						try
						{
							mainTree.EventManager.AllEventsEnabled = false;
							UltraTreeNode next = null;
							foreach (var record in e.CollectionChangedEventArgs.Records)
							{
								// Each record carries the category's old and new index. Its node
								// is moved to NewIndex and stays selected if the category is still
								// in SelectedCategories.
								next = mainTree.GetNodeByKey(record.Item.Id.ToString());
								if (next == null) continue;
								next.Reposition(next.ParentNodesCollection, record.NewIndex);
								if (SelectedCategories.Any(category => category.Id == new Guid(next.Key))) next.Selected = true;
							}
							if (next != null)
							{
								if (e.CollectionChangedEventArgs.Records.Count() == 1)
								{
									next.BringIntoView();
									mainTree.ActiveNode = next;
									// For a single move, texts are rebuilt from the lower of the
									// two indices onward. For example, a move from 4 to 1 rebuilds
									// siblings 1 to the end.
									for (var i = Math.Min(e.CollectionChangedEventArgs.Records.First().OldIndex, e.CollectionChangedEventArgs.Records.First().NewIndex); i < next.ParentNodesCollection.Count; i++)
									{
										ResetNodeText(next.ParentNodesCollection[i]);
									}
								}
								else
								{
									ResetNodeText();
								}
							}
						}
						finally
						{
							mainTree.EventManager.AllEventsEnabled = selectionEventsEnabled;
						}
						break;
					case CollectionChangeType.BackingListChanged:
						// A replaced backing list can differ in any way, so the tree is rebuilt.
						Reset();
						break;
				}
			}
			finally
			{
				if (!wasUpdating) mainTree.EndUpdate();
			}
		}

		/// <summary>
		///     Called when [project category repositioned].
		/// </summary>
		/// <param name="e">The <see cref="ZenlaNia.Citavi.Shell.Controls.Editors.ProjectCategoriesEventArgs" /> instance containing the event data.</param>
		protected virtual void OnProjectCategoryRepositioned(ProjectCategoriesEventArgs e)
		{
			// Moves the existing node with its subtree instead of rebuilding it. It returns if
			// either the node or the new parent's node cannot be found.
			var node = mainTree.GetNodeByKey(e.RepositionedCategory.Id.ToString());
			if (node == null) return;
			TreeNodesCollection collection;
			if (!(e.RepositionNewParent is Project newParent))
			{
				if (!(e.RepositionNewParent is Category newParentCategory)) return;
				var newParentNode = mainTree.GetNodeByKey(newParentCategory.Id.ToString());
				if (newParentNode == null) return;
				collection = newParentNode.Nodes;
			}
			else
			{
				collection = mainTree.Nodes;
			}
			try
			{
				mainTree.EventManager.AllEventsEnabled = false;
				Telemetry.TrackTrace(new GarretraTraceTelemetry
				{
					Message = "Calling UltraTreeNode.Reposition",
					SeverityLevel = SeverityLevel.Information,
					Properties =
					{
						{ "Repositioned category", e.RepositionedCategory.ToStringSafe() },
						{ "Category ID", e.RepositionedCategory.Id.ToStringSafe() },
						{ "New parent category", e.RepositionNewParent.ToStringSafe() },
						{ "New category inde", e.RepositionedCategory.Index.ToStringSafe() }
					}
				});
				// The active node is cleared while the node moves and then set again. The node is
				// reselected if its category is still in SelectedCategories.
				mainTree.ActiveNode = null;
				node.Reposition(collection, e.RepositionedCategory.Index);
				mainTree.ActiveNode = node;
				if (SelectedCategories.Any(category => category.Id == new Guid(node.Key))) node.Selected = true;
				mainTree.ActiveNode = node;
			}
			catch (Exception exception)
			{
				// A failed reposition is only sent to telemetry and not rethrown, so the drop goes
				// on with the tree as it now is.
				Telemetry.TrackException(new GarretraExceptionTelemetry
				{
					Exception = exception,
					Message = "Calling UltraTreeNode.Reposition",
					SeverityLevel = SeverityLevel.Information,
					Properties =
					{
						{ "Repositioned category", e.RepositionedCategory.ToStringSafe() },
						{ "Category ID", e.RepositionedCategory.Id.ToStringSafe() },
						{ "New parent category", e.RepositionNewParent.ToStringSafe() },
						{ "New category inde", e.RepositionedCategory.Index.ToStringSafe() }
					}
				});
			}
			finally
			{
				mainTree.EventManager.AllEventsEnabled = true;
			}
			node.BringIntoView();
			for (var i = node.Index; i < node.ParentNodesCollection.Count; i++)
			{
				ResetNodeText();
			}
		}

		/// <summary>
		///     Promotes the selected categories.
		/// </summary>
		public void PromoteSelectedCategories()
		{
			try
			{
				_isPerformingExternalCall = true;
				var selectedCategories = SelectedCategories.ToList();
				var level = int.MaxValue;
				foreach (var category in selectedCategories) { if (category.Level < level) level = category.Level; }
				selectedCategories = selectedCategories.FindAll(category => category.Level == level);
				selectedCategories.Sort();
				// Promotion runs from the last category to the first in sorted order. CanPromote
				// is read just before each call.
				selectedCategories.Reverse();
				foreach (var category in selectedCategories) { if (category.CanPromote) category.Promote(); }
			}
			finally
			{
				_isPerformingExternalCall = false;
			}
		}

		private void RefreshNodeText(UltraTreeNode node, Category category = null)
		{
			// When no category is passed, it is looked up from the node key. A node whose category
			// is gone keeps its old text.
			if (category == null) category = Project.AllCategories.FindId(new Guid(node.Key));
			if (category == null) return;
			// Events are off while the text is set, so changing it raises no tree events. They are
			// switched back on afterwards whatever their state was before.
			mainTree.EventManager.AllEventsEnabled = false;
			node.Text = GetCategoryText(category);
			mainTree.HideSelection = false;
			mainTree.EventManager.AllEventsEnabled = true;
		}

		/// <summary>
		///     Renames the active node.
		/// </summary>
		public void RenameActiveNode()
		{
			if (mainTree.ActiveNode == null) return;
			// The control takes focus first so the label editor opens in the focused tree.
			Focus();
			mainTree.ActiveNode.BeginEdit();
		}

		/// <summary>
		///     Resets this instance.
		/// </summary>
		public virtual void Reset()
		{
			mainTree.Nodes.Clear();
			if (Project == null) return;
			// A project without read-write permission gets a tree with dropping and deleting
			// turned off.
			var allowEdit = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!allowEdit)
			{
				mainTree.AllowDrop = false;
				mainTree.Override.AllowDelete = DefaultableBoolean.False;
			}
			foreach (Category category in Project.Categories)
			{
				// Nodes are rebuilt from the root categories in model order; AddCategory recurses
				// through each subtree.
				AddCategory(category, mainTree.Nodes);
			}
		}

		/// <summary>
		///     Resets all node text.
		/// </summary>
		private void ResetNodeText()
		{
			foreach (UltraTreeNode node in mainTree.Nodes) ResetNodeText(node);
		}

		internal void RefreshAllNodeTexts()
		{
			ResetNodeText();
		}

		/// <summary>
		///     Refreshes the node of the tree for the specified category.
		/// </summary>
		/// <param name="node">The node to refresh.</param>
		private void ResetNodeText(UltraTreeNode node)
		{
			RefreshNodeText(node);
			// Depth-first, so every node below the given one gets a fresh text.
			if (node.HasNodes) { foreach (UltraTreeNode childNode in node.Nodes) ResetNodeText(childNode); }
		}

		/// <summary>
		///     Saves the settings.
		/// </summary>
		internal virtual void SaveSettings()
		{
			if (Project == null) return;
			// Expanded-node state is saved only for read-write projects.
			var allowSettings = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!allowSettings) return;
			if (mainTree == null || mainTree.Nodes == null) return;
			var expandedNodeKeys = new List<Guid>();
			// Only chains of expanded nodes from the root are walked. An expanded node under a
			// collapsed parent is not saved and comes back collapsed on the next Reset.
			foreach (var node in mainTree.Nodes) if (node.Expanded) WalkExpandedNode(expandedNodeKeys, node);
			Project.ProjectUserSettings.ExpandedCategoryNodes = expandedNodeKeys;
			// The active node's category Id is saved as well.
			if (mainTree.ActiveNode != null) { Project.ProjectUserSettings.ActiveCategoryId = new Guid(mainTree.ActiveNode.Key); }
		}
		internal virtual void WalkExpandedNode(List<Guid> expandedNodeKeys, UltraTreeNode node)
		{
			expandedNodeKeys.Add(new Guid(node.Key));
			if (!node.HasNodes) return;
			foreach (var childNode in node.Nodes) if (childNode.Expanded) WalkExpandedNode(expandedNodeKeys, childNode);
		}
		#endregion              
		#region Events
		private void Project_CategoriesChanged(object sender, ProjectCategoriesEventArgs e)
		{
			switch (e.ChangeType)
			{
				case ProjectCategoriesChangeType.CategoryRepositioned:
					OnProjectCategoryRepositioned(e);
					break;
				case ProjectCategoriesChangeType.AllCategoriesCollectionChanged:
					// From the project-wide category collection only Change records are handled.
					// Additions, removals and reorders arrive through
					// CollectionInHierarchyChanged.
					if (e.CollectionChangedEventArgs.ChangeType != CollectionChangeType.Change) return;
					OnProjectAllCategoriesChanged(e);
					break;
				case ProjectCategoriesChangeType.CollectionInHierarchyChanged:
					OnProjectAllCategoriesChanged(e);
					break;
			}
		}

		private void Category_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only changes to count properties matter, and only while that count is shown in the
			// node texts.
			var refreshReferences = _showReferenceCount && e.PropertyName == "References";
			var refreshKnowledgeItems = _showKnowledgeItemCount && e.PropertyName == "KnowledgeItems";
			if (!refreshReferences && !refreshKnowledgeItems) return;
			// Invoke needs a window handle, so events that arrive before the handle exists or
			// after disposal are dropped.
			if (!IsHandleCreated || IsDisposed) return;
			if (InvokeRequired)
			{
				// Events raised on another thread are replayed on the UI thread. Invoke waits
				// until that replay has finished.
				Invoke(new MethodInvoker(() => Category_PropertyChanged(sender, e)));
			}
			else
			{
				if (!(sender is Category category)) { Telemetry.TrackTrace("Category_PropertyChanged: sender is unexpectedly not a Category", SeverityLevel.Warning); return; }
				var node = mainTree.GetNodeByKey(category.Id.ToString());
				if (node == null)
				{
					Telemetry.TrackTrace("Category_PropertyChanged: tree node not found for category", SeverityLevel.Warning, new System.ValueTuple<string, object>("CategoryId", category.Id));
					return;
				}
				RefreshNodeText(node, category);
			}
		}

		private void allowAutoDragScrollingTimer_Tick(object sender, EventArgs e)
		{
			// The timer fires once per drag entry. Auto-scrolling starts only if the pointer is
			// still inside the tree after the delay, so briefly crossing the tree does not scroll
			// it.
			allowAutoDragScrollingTimer.Stop();
			if (mainTree.RectangleToScreen(mainTree.ClientRectangle).Contains(Control.MousePosition))
			{
				mainTree.AllowAutoDragScrolling = true;
			}
		}

		private void mainTree_AfterCollapse(object sender, NodeEventArgs e)
		{
			// Single selection mode only. If collapsing a node hides the selected category, the
			// collapsed node becomes the selection.
			if (AllowMultipleSelection) return;
			if (!SelectedCategories.Any()) return;
			var category = Project.AllCategories.FindId(new Guid(e.TreeNode.Key));
			if (category == null) return;
			if (category.IsAncestorOf(SelectedCategories[0]))
			{
				mainTree.ActiveNode = e.TreeNode;
				mainTree.ActiveNode.Selected = true;
			}
		}

		private void mainTree_AfterLabelEdit(object sender, NodeEventArgs e)
		{
			// Illegal characters are stripped from the typed name. An empty result falls back to
			// the default new-category name.
			var name = StringUtility.Clean(e.TreeNode.Text, IllegalCharacters.CategoryName);
			if (string.IsNullOrEmpty(name)) name = Resources.Strings.NewCategory;
			var category = Project.AllCategories.FindId(new Guid(e.TreeNode.Key));
			if (category == null) return;
			var node = e.TreeNode;
			// The name is written only when it differs, so an unchanged edit raises no change
			// event.
			if (!category.Name.Equals(name, StringComparison.Ordinal))
			{
				category.Name = name;
			}
			// BeginInvoke runs the refresh after this handler returns. That brings back the
			// display text, with counts, in place of the bare name shown during editing.
			if (IsHandleCreated && !IsDisposed) BeginInvoke(new MethodInvoker(() => RefreshNodeText(node, category)));
			IsEditingLabel = false;
		}

		private void mainTree_AfterSelect(object sender, SelectEventArgs e)
		{
			// Ignores selections that this control makes itself while pushing SelectedCategories
			// into the tree.
			if (_eventsSuspended) return;
			try
			{
				_eventsSuspended = true;
				var selectedCategories = new List<Category>();
				foreach (var node in e.NewSelections)
				{
					var category = Project.AllCategories.FindId(new Guid(node.Key));
					if (category != null)
					{
						selectedCategories.Add(category);
					}
				}
				// ReplaceBy raises CollectionChanged. The flag set above makes
				// selectedCategories_CollectionChanged return at once.
				SelectedCategories.ReplaceBy(selectedCategories);
				mainTree.DrawsFocusRect = selectedCategories.Any().DefaultableValue();
			}
			finally
			{
				_eventsSuspended = false;
			}
		}

		private void mainTree_BeforeDelete(object sender, BeforeNodesDeletedEventArgs e)
		{
			// Cancels the tree's own deletion and prompt, so removal goes through
			// DeleteSelectedCategories and the model.
			e.DisplayPromptMsg = false;
			e.Cancel = true;
			DeleteSelectedCategories();
		}

		private void mainTree_BeforeLabelEdit(object sender, CancelableNodeEventArgs e)
		{
			var allowEdit = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!allowEdit)
			{
				e.Cancel = true;
				return;
			}
			var category = Project.AllCategories.FindId(new Guid(e.TreeNode.Key));
			if (category == null)
			{
				e.Cancel = true;
				return;
			}
			// The display text may include a count, so editing starts from the bare category name
			// instead.
			e.TreeNode.Text = category.Name;
			IsEditingLabel = true;
		}

		/// <summary>
		/// Blocks selection changes while a category is dragged, so passing over nodes does not
		/// change what is selected.
		/// </summary>
		private void mainTree_BeforeSelect(object sender, BeforeSelectEventArgs e) { if (_categoryDragDropInProgress) e.Cancel = true; }

		private void mainTree_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				// The empty branches fall through to setting DragDropEffects.None. The finally
				// block clears the drag flag, erases the hint and turns auto-scrolling off in
				// every case.
				if (mainTree.Nodes.Count == 0) { }
				else
				{
					var allowDrop = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
					if (!allowDrop) { }
					else if (e.Data.GetDataPresent(typeof(CategoryEditorDragDropBag)))
					{
						mainTree_DragDrop_CategoryEditorDragDropBag(sender, e);
						return;
					}
					else if (e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag)))
					{
						mainTree_DragDrop_KnowledgeOrganizerDragDropBag(sender, e);
						// After the drop, a desktop alert appears if that warning is enabled and
						// tracking of uncategorised knowledge items is suspended.
						if (Program.Settings.Warnings.LazyUpdateOfNoCategoriesOrNoKeywordsNode && this.Project.IsTrackingOfKnowledgeItemsWithNoCategorySuspended == true)
						{
							Program.ActiveProjectShell.PrimaryMainForm.ShowDesktopAlert(DesktopAlertContext.LazyUpdateOfKnowledgeItemsWithNoCategory);
						}
						return;
					}
					else if (e.Data.GetDataPresent(typeof(NotificationCollection<KnowledgeItem>)))
					{
						mainTree_DragDrop_KnowledgeItemNotificationCollection(sender, e);
						return;
					}
					else if (e.Data.GetDataPresent(typeof(ReferenceEditorDragDropBag)))
					{
						mainTree_DragDrop_ReferenceEditorDragDropBag(sender, e);
						if (Program.Settings.Warnings.LazyUpdateOfNoCategoriesOrNoKeywordsNode && this.Project.IsTrackingOfReferencesWithNoCategorySuspended == true)
						{
							Program.ActiveProjectShell.PrimaryMainForm.ShowDesktopAlert(DesktopAlertContext.LazyUpdateOfReferencesWithNoCategory);
						}
						return;
					}

				}
				e.Effect = DragDropEffects.None;
			}
			finally
			{
				_categoryDragDropInProgress = false;
				if (_dragOverDrawRectangle != Rectangle.Empty)
				{
					mainTree.Invalidate(_dragOverDrawRectangle);
					_dragOverDrawRectangle = Rectangle.Empty;
				}
				mainTree.AllowAutoDragScrolling = false;
			}
		}

		private void mainTree_DragDrop_CategoryEditorDragDropBag(object sender, DragEventArgs e)
		{
			// The bag is recomputed from the drop point in the same way as during drag-over.
			var bag = FillCategoryEditorDragDropBag(e);
			if (bag == null || bag.TargetNode == null)
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			// KeyState bit 8 is the Ctrl key, which requests a copy. Copies skip IsValidMove, so a
			// copy may even be dropped into the dragged category's own subtree.
			if ((e.KeyState & 8) == 8) e.Effect = DragDropEffects.Copy;
			else if (IsValidMove(bag)) e.Effect = DragDropEffects.Move;
			else
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			ICategoryHierarchyParent parentCategory;
			Category siblingCategory;
			switch (bag.Nearest)
			{
				case CategoryEditorDragDropBag.DragOverTargetPosition.None:
					e.Effect = DragDropEffects.None;
					return;
				case CategoryEditorDragDropBag.DragOverTargetPosition.Above:
					parentCategory = bag.TargetCategory.Parent;
					siblingCategory = bag.TargetCategory;
					break;
				case CategoryEditorDragDropBag.DragOverTargetPosition.Exact:
					// Only Alt alone, value 32, merges a single dragged category into the target.
					// That is raised as MergeCategories for subscribers to handle, and nothing is
					// moved here. Alt combined with other keys falls through to a normal drop into
					// the target.
					if (e.KeyState == 32 && bag.Categories.Count == 1)
					{
						var args = new MergeCategoriesEventArgs(bag.Categories[0], bag.TargetCategory);
						OnMergeCategories(args);
						e.Effect = DragDropEffects.None;
						return;
					}
					else
					{
						parentCategory = bag.TargetCategory;
						siblingCategory = null;
					}
					break;
				// Below inserts before the target, which is the same as after its previous
				// sibling. The sibling is null when the target is first.
				default:
					parentCategory = bag.TargetCategory.Parent;
					siblingCategory = bag.TargetCategory.Index == 0 ? null : bag.TargetCategory.Parent.Categories[bag.TargetCategory.Index - 1];
					break;
			}
			switch (e.Effect)
			{
				case DragDropEffects.Move:
					// Each category is placed after the one placed before it, so the sorted order
					// from the drag survives. For example, dragging A and B after P gives P, A, B.
					foreach (var category in bag.Categories)
					{
						category.Reposition(parentCategory, siblingCategory);
						siblingCategory = category;
					}
					// The receiving parent is expanded so the dropped categories are visible.
					if (parentCategory is Category parent)
					{
						var node = mainTree.GetNodeByKey(parent.Id.ToString());
						if (node != null) node.Expanded = true;
					}
					break;
				case DragDropEffects.Copy:
					// A copy inserts clones of all dragged categories as one range. It goes just
					// after the sibling, or at index 0 when there is none.
					parentCategory.Categories.InsertRange(siblingCategory == null ? 0 : siblingCategory.Index + 1, bag.Categories.CloneCollection(parentCategory), false);
					if (parentCategory is Category parent2)
					{
						var node = mainTree.GetNodeByKey(parent2.Id.ToString());
						if (node != null) node.Expanded = true;
					}
					break;
			}
		}

		private void mainTree_DragDrop_KnowledgeItemNotificationCollection(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(typeof(NotificationCollection<KnowledgeItem>)))
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			if (e.Data.GetData(typeof(NotificationCollection<KnowledgeItem>)) is NotificationCollection<KnowledgeItem> items && items.Count > 0 && items[0].Project == Project)
			{
				var targetNode = mainTree.GetNodeFromPoint(mainTree.PointToClient(new Point(e.X, e.Y)));
				if (targetNode == null)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				var targetCategory = Project.AllCategories.FindId(new Guid(targetNode.Key));
				if (targetCategory == null)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				e.Effect = DragDropEffects.Copy;
				// Refresh is suspended on every main form showing the quotations tab while
				// categories are assigned, and resumed in the finally block.
				var quotationsRepeater = ProjectShell.GetShell(Project).MainForms.Where(mainForm => mainForm.ActiveWorkspace == MainFormWorkspace.ReferenceEditor && mainForm.ActiveReferenceEditorTabPage == MainFormReferencesTabPage.Quotations).Select(mainForm => mainForm.quotationSmartRepeater).ToList();
				try
				{
					foreach (var quotationRepeater in quotationsRepeater)
					{
						quotationRepeater.SuspendRefresh();
					}
					// Dropping knowledge items only adds the target category. Items that already
					// have it are left alone, and the effect is always Copy.
					foreach (var item in items) { if (!item.Categories.Contains(targetCategory)) item.Categories.Add(targetCategory); }
					ProjectShell.GetShell(Project).PrimaryMainForm.quotationSmartRepeater.ResumeRefresh();
				}
				finally
				{
					foreach (var quotationRepeater in quotationsRepeater)
					{
						quotationRepeater.ResumeRefresh();
					}
				}
				return;
			}
			e.Effect = DragDropEffects.None;
		}

		private void mainTree_DragDrop_KnowledgeOrganizerDragDropBag(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag)))
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			if (e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) is KnowledgeOrganizerDragDropBag bag && string.CompareOrdinal(bag.ProjectKey, Project.Key) == 0 && bag.SelectedRows != null && bag.SelectedRows.Count > 0)
			{
				var targetNode = mainTree.GetNodeFromPoint(mainTree.PointToClient(new Point(e.X, e.Y)));
				if (targetNode == null)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				var targetCategory = Project.AllCategories.FindId(new Guid(targetNode.Key));
				if (targetCategory == null || targetCategory == bag.SourceCategory)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				// The source decides the effect. The all-items list always copies. The no-category
				// list always moves and suspends tracking of uncategorised items. A specific
				// category copies with Ctrl and moves otherwise. The other sources resume
				// tracking.
				if (bag.SourceIsAllKnowledgeItemsExceptSubheadings)
				{
					e.Effect = DragDropEffects.Copy;
					this.Project.ResumeTrackingOfKnowledgeItemsWithNoCategory();
				}
				else if (bag.SourceIsKnowledgeItemsWithNoCategory)
				{
					e.Effect = DragDropEffects.Move;
					this.Project.SuspendTrackingOfKnowledgeItemsWithNoCategory();
				}
				else if (bag.SourceCategory != null)
				{
					e.Effect = (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
					this.Project.ResumeTrackingOfKnowledgeItemsWithNoCategory();
				}
				else
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				try
				{
					if (e.Effect == DragDropEffects.Move) OnKnowledgeItemsDragDropMoveEffectStarts();
					foreach (var item in bag.KnowledgeItems)
					{
						switch (item.KnowledgeItemType)
						{
							// Non-text items gain the target category. On a move they also lose
							// the source category, and keep their other categories.
							default:
								if (!item.Categories.Contains(targetCategory)) item.Categories.Add(targetCategory);
								if (bag.SourceCategory != null && e.Effect == DragDropEffects.Move) item.Categories.Remove(bag.SourceCategory);
								break;
							case KnowledgeItemType.Text:
								// Text items are copied as a new text item with the same core
								// statement in the target category. Moved text items have all
								// their categories replaced by the target alone.
								if (e.Effect == DragDropEffects.Copy)
								{
									var knowledgeItem = new KnowledgeItem(Project, KnowledgeItemType.Text);
									knowledgeItem.CoreStatement = item.CoreStatement;
									knowledgeItem.Categories.Add(targetCategory);
									Project.Thoughts.Add(knowledgeItem);
								}
								else
								{
									item.Categories.ReplaceBy(new List<Category> { targetCategory });
								}
								break;
						}
					}
				}
				finally
				{
					// The target's insertion index is reset in the finally block, even if
					// assigning categories failed.
					targetCategory.KnowledgeItems.AddNextItemAtIndex = -1;
					if (e.Effect == DragDropEffects.Move) OnKnowledgeItemsDragDropMoveEffectFinished();
					OnKnowledgeItemsDragDropEffectFinished();
				}
				return;
			}
			e.Effect = DragDropEffects.None;
		}

		private void mainTree_DragDrop_ReferenceEditorDragDropBag(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(typeof(ReferenceEditorDragDropBag)))
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			var bag = e.Data.GetData(typeof(ReferenceEditorDragDropBag)) as ReferenceEditorDragDropBag;
			if (bag == null || string.CompareOrdinal(bag.ProjectKey, Project.Key) != 0 || bag.SelectedRows == null || bag.SelectedRows.Count == 0)
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			var targetNode = mainTree.GetNodeFromPoint(mainTree.PointToClient(new Point(e.X, e.Y)));
			if (targetNode == null)
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			var targetCategory = Project.AllCategories.FindId(new Guid(targetNode.Key));
			if (targetCategory == null || targetCategory == bag.SourceCategory)
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			// The same source rules as in the knowledge item handler choose the effect and the
			// tracking state for uncategorised references.
			if (bag.SourceIsAllReferences)
			{
				e.Effect = DragDropEffects.Copy;
				this.Project.ResumeTrackingOfReferencesWithNoCategory();
			}
			else if (bag.SourceIsReferencesWithNoCategory)
			{
				e.Effect = DragDropEffects.Move;
				this.Project.SuspendTrackingOfReferencesWithNoCategory();
			}
			else if (bag.SourceCategory != null)
			{
				e.Effect = (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
				this.Project.ResumeTrackingOfReferencesWithNoCategory();
			}
			else
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			try
			{
				if (e.Effect == DragDropEffects.Move) OnReferencesDragDropMoveEffectStarts();
				var form = TopLevelControl as FormBase;
				// References are updated inside a progress dialog. Each reference gains the target
				// category and, on a move, loses the source category.
				GenericProgressDialog.RunAction(form, () =>
				{
					foreach (var reference in bag.References)
					{
						if (!reference.Categories.Contains(targetCategory)) reference.Categories.Add(targetCategory);
						if (bag.SourceCategory != null && e.Effect == DragDropEffects.Move) reference.Categories.Remove(bag.SourceCategory);
					}
				});
			}
			finally
			{
				if (e.Effect == DragDropEffects.Move) OnReferencesDragDropMoveEffectFinished();
			}
		}

		private void mainTree_DragEnter(object sender, DragEventArgs e)
		{
			// Read-only projects refuse drops. Otherwise the auto-scroll delay starts and the drag
			// flag is set only for category drags.
			var allowDrop = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!allowDrop) { }
			else
			{
				allowAutoDragScrollingTimer.Start();
				_categoryDragDropInProgress = e.Data.GetDataPresent(typeof(CategoryEditorDragDropBag));
				return;
			}
			e.Effect = DragDropEffects.None;
		}

		private void mainTree_DragLeave(object sender, EventArgs e)
		{
			mainTree.AllowAutoDragScrolling = false;
			_categoryDragDropInProgress = false;
		}

		private void mainTree_DragOver(object sender, DragEventArgs e)
		{
			// The permission is checked on every drag-over event. The data types are tested in the
			// same order as in mainTree_DragDrop.
			var allowDrop = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!allowDrop) { }
			else if (mainTree.Nodes.Count == 0) { }
			else if (e.Data.GetDataPresent(typeof(CategoryEditorDragDropBag))) { mainTree_DragOver_CategoryEditorDragDropBag(sender, e); return; }
			else if (e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag))) { mainTree_DragOver_KnowledgeOrganizerDragDropBag(sender, e); return; }
			else if (e.Data.GetDataPresent(typeof(NotificationCollection<KnowledgeItem>))) { mainTree_DragOver_KnowledgeItemNotificationCollection(sender, e); return; }
			else if (e.Data.GetDataPresent(typeof(ReferenceEditorDragDropBag))) { mainTree_DragOver_ReferenceEditorDragDropBag(sender, e); return; }
			e.Effect = DragDropEffects.None;
		}

		private void mainTree_DragOver_CategoryEditorDragDropBag(object sender, DragEventArgs e)
		{
			var bag = FillCategoryEditorDragDropBag(e);
			if (bag == null || bag.TargetNode == null) { }
			else
			{
				// Uses the same effect rules as the drop. The value 33 is Alt plus the left mouse
				// button, which still counts as Alt alone once the button is released at the drop.
				if ((e.KeyState & 8) == 8) e.Effect = DragDropEffects.Copy;
				else if (IsValidMove(bag)) e.Effect = DragDropEffects.Move;
				else e.Effect = DragDropEffects.None;
				if (e.Effect != DragDropEffects.None)
				{
					DrawDragDropInfo(bag, e.KeyState == 33);
				}
				else
				{
					// An invalid position erases the hint so no stale insertion marker remains.
					mainTree.Invalidate(_dragOverDrawRectangle);
					_dragOverDrawRectangle = Rectangle.Empty;
				}
				return;
			}
			e.Effect = DragDropEffects.None;
		}

		private void mainTree_DragOver_KnowledgeItemNotificationCollection(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(typeof(NotificationCollection<KnowledgeItem>)))
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			if (e.Data.GetData(typeof(NotificationCollection<KnowledgeItem>)) is NotificationCollection<KnowledgeItem> items && items.Count != 0 && items[0].Project == Project)
			{
				var targetNode = mainTree.GetNodeFromPoint(mainTree.PointToClient(new Point(e.X, e.Y)));
				if (targetNode == null)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				var targetCategory = Project.AllCategories.FindId(new Guid(targetNode.Key));
				if (targetCategory == null)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				// Knowledge item collections can only be copied onto a category, matching the drop
				// handler.
				e.Effect = DragDropEffects.Copy;
				return;
			}
			e.Effect = DragDropEffects.None;
		}

		private void mainTree_DragOver_KnowledgeOrganizerDragDropBag(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(typeof(KnowledgeOrganizerDragDropBag)))
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			if (e.Data.GetData(typeof(KnowledgeOrganizerDragDropBag)) is KnowledgeOrganizerDragDropBag bag && string.CompareOrdinal(bag.ProjectKey, Project.Key) == 0 && bag.SelectedRows != null && bag.SelectedRows.Count > 0)
			{
				var targetNode = mainTree.GetNodeFromPoint(mainTree.PointToClient(new Point(e.X, e.Y)));
				if (targetNode == null)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				var targetCategory = Project.AllCategories.FindId(new Guid(targetNode.Key));
				if (targetCategory == null || targetCategory == bag.SourceCategory)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				if (bag.SourceIsAllKnowledgeItemsExceptSubheadings) e.Effect = DragDropEffects.Copy;
				else if (bag.SourceIsKnowledgeItemsWithNoCategory) e.Effect = DragDropEffects.Move;
				else if (bag.SourceCategory != null) e.Effect = (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
				else e.Effect = DragDropEffects.None;
				return;
			}
			e.Effect = DragDropEffects.None;
		}

		private void mainTree_DragOver_ReferenceEditorDragDropBag(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(typeof(ReferenceEditorDragDropBag)))
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			if (e.Data.GetData(typeof(ReferenceEditorDragDropBag)) is ReferenceEditorDragDropBag bag && string.CompareOrdinal(bag.ProjectKey, Project.Key) == 0 && bag.SelectedRows != null && bag.SelectedRows.Count > 0)
			{
				var targetNode = mainTree.GetNodeFromPoint(mainTree.PointToClient(new Point(e.X, e.Y)));
				if (targetNode == null)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				var targetCategory = Project.AllCategories.FindId(new Guid(targetNode.Key));
				if (targetCategory == null || targetCategory == bag.SourceCategory)
				{
					e.Effect = DragDropEffects.None;
					return;
				}
				if (bag.SourceIsAllReferences) e.Effect = DragDropEffects.Copy;
				else if (bag.SourceIsReferencesWithNoCategory) e.Effect = DragDropEffects.Move;
				else if (bag.SourceCategory != null) e.Effect = (e.KeyState & 8) == 8 ? DragDropEffects.Copy : DragDropEffects.Move;
				else e.Effect = DragDropEffects.None;
				return;
			}
			e.Effect = DragDropEffects.None;
		}

		private void mainTree_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			// Cancelling the drag, for example with Escape, clears the drag flag and erases the
			// hint.
			if (e.Action == DragAction.Cancel)
			{
				_categoryDragDropInProgress = false;
				if (_dragOverDrawRectangle != Rectangle.Empty) mainTree.Invalidate(_dragOverDrawRectangle);
			}
		}

		private void mainTree_MouseDown(object sender, MouseEventArgs e)
		{
			// A right-click on a node that is not selected makes it the only selection, so context
			// commands act on it. Right-clicking a node that is already selected keeps a multiple
			// selection.
			if (e.Button == MouseButtons.Right)
			{
				var node = mainTree.GetNodeFromPoint(e.Location);
				if (node != null)
				{
					mainTree.ActiveNode = node;
					if (!mainTree.SelectedNodes.Contains(node))
					{
						var eventsEnabled = mainTree.EventManager.AllEventsEnabled;
						try
						{
							// Clearing the selection with events off avoids an empty intermediate
							// selection. Setting node.Selected afterwards raises AfterSelect for
							// the final selection.
							mainTree.EventManager.AllEventsEnabled = false;
							mainTree.SelectedNodes.Clear();
						}
						finally
						{
							mainTree.EventManager.AllEventsEnabled = eventsEnabled;
						}
						node.Selected = true;
					}
				}
			}
		}

		private void mainTree_MouseLeave(object sender, EventArgs e) { mainTree.AllowAutoDragScrolling = false; }

		private void mainTree_SelectionDragStart(object sender, EventArgs e)
		{
			var allowDrop = this.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			if (!allowDrop) return;
			if (mainTree.SelectedNodes.Count == 0 || mainTree.ActiveNode == null) return;
			var activeCategory = Project.AllCategories.FindId(new Guid(mainTree.ActiveNode.Key));
			if (activeCategory == null) return;
			// The active category is always dragged. Other selected nodes join only if they share
			// the active node's parent, so every drag holds siblings only.
			var categories = new List<Category> { activeCategory };
			foreach (var node in mainTree.SelectedNodes)
			{
				if (node.IsActive) continue;
				if (node.Parent != mainTree.ActiveNode.Parent) continue;
				var category = Project.AllCategories.FindId(new Guid(node.Key));
				if (category == null) continue;
				categories.Add(category);
			}
			categories.Sort();
			var data = new CategoryEditorDragDropBag();
			data.Categories = categories;
			data.Project = Project;
			// The flag is set before DoDragDrop, which returns only when the drag has ended.
			_categoryDragDropInProgress = true;
			mainTree.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
		}

		private void selectedCategories_CollectionChanged(object sender, CollectionChangedEventArgs<Category> e)
		{
			// Applies changes that callers make to SelectedCategories to the tree. It is skipped
			// while the tree itself is writing the collection, and for Change records.
			if (_eventsSuspended || e.ChangeType == CollectionChangeType.Change) return;
			var nodes = new List<UltraTreeNode>();
			try
			{
				// Categories without a node are skipped. The node list is built before the current
				// selection is cleared.
				foreach (var category in _selectedCategories)
				{
					var node = mainTree.GetNodeByKey(category.Id.ToString());
					if (node == null) continue;
					nodes.Add(node);
				}
				mainTree.BeginUpdate();
				// Tree events are off while nodes are reselected, so AfterSelect does not write
				// the same selection back.
				mainTree.EventManager.AllEventsEnabled = false;
				mainTree.SelectedNodes.Clear();
				if (!nodes.Any())
				{
					mainTree.ActiveNode = null;
					mainTree.DrawsFocusRect = DefaultableBoolean.False;
				}
				else
				{
					foreach (var node in nodes) node.Selected = true;
					if (mainTree.SelectedNodes.Count > 0)
					{
						// The first selected node becomes active and scrolls into view, and the
						// focus rectangle is drawn. An empty selection clears the active node and
						// hides the rectangle.
						mainTree.ActiveNode = mainTree.SelectedNodes[0];
						mainTree.SelectedNodes[0].BringIntoView(false);
						mainTree.DrawsFocusRect = DefaultableBoolean.True;
					}
				}
				mainTree.Refresh();
			}
			finally
			{
				mainTree.EndUpdate();
				mainTree.EventManager.AllEventsEnabled = true;
			}
		}
		#endregion
    	#region Inherited       
        /// <summary>
        /// Raised by an Alt drop of one category onto another. This control does not merge;
        /// subscribers do.
        /// </summary>
        public event MergeCategoriesEventHandler MergeCategories;

        protected virtual void OnMergeCategories(MergeCategoriesEventArgs e)
        {
            if (MergeCategories != null) MergeCategories(this, e);
        }

	    /// <summary>
	    /// Raised just before a knowledge-item move drop changes categories. The matching Finished
	    /// event is raised from the finally block after the loop.
	    /// </summary>
	    internal event EventHandler KnowledgeItemsDragDropMoveEffectStarts;

	    private void OnKnowledgeItemsDragDropMoveEffectStarts()
	    {
	        if (KnowledgeItemsDragDropMoveEffectStarts != null) KnowledgeItemsDragDropMoveEffectStarts(this, EventArgs.Empty);
	    }

	    internal event EventHandler KnowledgeItemsDragDropMoveEffectFinished;

	    private void OnKnowledgeItemsDragDropMoveEffectFinished()
	    {
	        if (KnowledgeItemsDragDropMoveEffectFinished != null) KnowledgeItemsDragDropMoveEffectFinished(this, EventArgs.Empty);
	    }

	    /// <summary>
	    /// Raised after every knowledge-item drop that gets to change categories, whether it copied
	    /// or moved.
	    /// </summary>
	    internal event EventHandler KnowledgeItemsDragDropEffectFinished;

	    private void OnKnowledgeItemsDragDropEffectFinished()
	    {
	        if (KnowledgeItemsDragDropEffectFinished != null) KnowledgeItemsDragDropEffectFinished(this, EventArgs.Empty);
	    }

	    /// <summary>
	    /// These two events bracket a reference move drop in the same way as the knowledge-item
	    /// events.
	    /// </summary>
	    internal event EventHandler ReferencesDragDropMoveEffectStarts;

	    private void OnReferencesDragDropMoveEffectStarts()
	    {
	        if (ReferencesDragDropMoveEffectStarts != null) ReferencesDragDropMoveEffectStarts(this, EventArgs.Empty);
	    }

	    internal event EventHandler ReferencesDragDropMoveEffectFinished;

	    private void OnReferencesDragDropMoveEffectFinished()
	    {
	        if (ReferencesDragDropMoveEffectFinished != null) ReferencesDragDropMoveEffectFinished(this, EventArgs.Empty);
	    }

	    protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			// Keeps the tree's background matching the control's.
			mainTree.Appearance.BackColor = BackColor;
		}
        
        protected override void OnProjectChanging(EventArgs e)
        {
            // Unsubscribes from the outgoing project before the base class switches to the new
            // one.
            if (Project != null) ObserveCategories(false);
            base.OnProjectChanging(e);
        }

        protected override void OnProjectChanged(EventArgs e)
        {
            // Subscribes to the new project's category events after the switch.
            if (Project != null) ObserveCategories(true);
            base.OnProjectChanged(e);
        }
        #endregion
		#region Component Designer generated code
		/// <summary>
		/// Creates the tree with extended selection, label editing, deletion and dropping turned
		/// on, and the auto-scroll timer at 1500 ms. It wires every tree event handler defined in
		/// this class.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			var treeOverride = new Infragistics.Win.UltraWinTree.Override();
			var selectedNodeAppearance = new Infragistics.Win.Appearance();
			mainTree = new Tree();
			allowAutoDragScrollingTimer = new Timer(components);
			((ISupportInitialize)mainTree).BeginInit();
			SuspendLayout();
			// 
			// mainTree
			// 
			mainTree.AllowAutoDragScrolling = false;
			mainTree.AllowDrop = true;
			mainTree.AutoDragExpandDelay = 1300;
			mainTree.BorderStyle = UIElementBorderStyle.WindowsVista;
			mainTree.Dock = DockStyle.Fill;
			mainTree.HideSelection = false;
			mainTree.Location = new Point(0, 0);
			mainTree.Name = "mainTree";
			treeOverride.AllowDelete = DefaultableBoolean.True;
			treeOverride.LabelEdit = DefaultableBoolean.True;
			treeOverride.NodeSpacingBefore = 2;
			selectedNodeAppearance.ForeColor = System.Drawing.Color.Black;
			treeOverride.SelectedNodeAppearance = selectedNodeAppearance;
			treeOverride.SelectionType = SelectType.Extended;
			mainTree.Override = treeOverride;
			mainTree.Scrollable = Scrollbar.ShowIfNeeded;
			mainTree.ScrollBounds = ScrollBounds.ScrollToLastItem;
			mainTree.SettingsKey = "CitaviCategoryEditor.mainTree";
			mainTree.Size = new System.Drawing.Size(344, 349);
			mainTree.TabIndex = 0;
			mainTree.AfterCollapse += mainTree_AfterCollapse;
			mainTree.AfterLabelEdit += mainTree_AfterLabelEdit;
			mainTree.AfterSelect += mainTree_AfterSelect;
			mainTree.BeforeDelete += mainTree_BeforeDelete;
			mainTree.BeforeLabelEdit += mainTree_BeforeLabelEdit;
			mainTree.BeforeSelect += mainTree_BeforeSelect;
			mainTree.SelectionDragStart += mainTree_SelectionDragStart;
			mainTree.DragDrop += mainTree_DragDrop;
			mainTree.DragEnter += mainTree_DragEnter;
			mainTree.DragOver += mainTree_DragOver;
			mainTree.DragLeave += mainTree_DragLeave;
			mainTree.QueryContinueDrag += mainTree_QueryContinueDrag;
			mainTree.MouseDown += mainTree_MouseDown;
			mainTree.MouseLeave += mainTree_MouseLeave;
			// 
			// allowAutoDragScrollingTimer
			// 
			allowAutoDragScrollingTimer.Interval = 1500;
			allowAutoDragScrollingTimer.Tick += allowAutoDragScrollingTimer_Tick;
			// 
			// CategoryEditor
			// 
			Controls.Add(mainTree);
			Name = "CategoryEditor";
			Size = new System.Drawing.Size(344, 349);
			((ISupportInitialize)mainTree).EndInit();
			ResumeLayout(false);
		}
		#endregion
    }
}
