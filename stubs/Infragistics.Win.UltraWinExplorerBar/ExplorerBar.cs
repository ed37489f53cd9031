// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinExplorerBar): the explorer bar with its groups and items, shown as stacked headers and item buttons.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Imitates the Infragistics explorer bar with a scrolling panel of docked buttons: each
	/// visible group gets a header button, and each open group gets its item controls or its
	/// container. Groups and items reach their bar through their collections. A change to text,
	/// visibility, expansion or membership calls Dirty, which posts one rebuild per burst of
	/// changes through BeginInvoke and does nothing before the handle exists or during BeginUpdate.
	/// A rebuild disposes the old controls and refills the dictionaries that map groups and items
	/// to controls for hit testing, scrolling and check state. Events pass through EventManager,
	/// which can switch each one off.
	/// </summary>
	public enum UltraExplorerBarStyle { Default = 0, ExplorerBar, Listbar, OutlookNavigationPane, Toolbox, VisualStudio2005Toolbox }
	public enum NavigationPaneExpandedState { Default = 0, Auto, Expanded, Collapsed, Hidden, MinimizedNormal }
	public enum ItemDragStyle { Default = 0, None, Indicate, DropOnto }
	public enum ItemSortType { Default = 0, None, Ascending, Descending }
	public enum ItemStyle { Default = 0, Button, StateButton, OptionButton, CheckBox, Label, Separator }
	public enum AutoScrollStyle { Default = 0, None, Smooth, Instant }

	/// <summary>Texts of the explorer bar that an application may replace.</summary>
	public static class Resources
	{
		public static ResourceCustomizer Customizer { get; } = new ResourceCustomizer();
	}

	public class ExplorerBarAppearances
	{
		public Appearance Appearance { get; set; } = new Appearance();
		public Appearance HeaderAppearance { get; set; } = new Appearance();
		public Appearance HotTrackAppearance { get; set; } = new Appearance();
		public Appearance CheckedAppearance { get; set; } = new Appearance();
		public Appearance SelectedHeaderAppearance { get; set; } = new Appearance();
		public Appearance HeaderHotTrackAppearance { get; set; } = new Appearance();
		public Appearance NavigationOverflowButtonAppearance { get; set; } = new Appearance();
		public Appearance NavigationOverflowButtonSelectedAppearance { get; set; } = new Appearance();
		public Appearance NavigationOverflowButtonHotTrackAppearance { get; set; } = new Appearance();
		public Appearance NavigationPaneCollapsedGroupAreaAppearance { get; set; } = new Appearance();
		public Appearance NavigationPaneCollapsedGroupAreaHotTrackAppearance { get; set; } = new Appearance();
	}

	public class GroupSettings
	{
		public ExplorerBarAppearances AppearancesSmall { get; } = new ExplorerBarAppearances();
		public ExplorerBarAppearances AppearancesLarge { get; } = new ExplorerBarAppearances();
		public Appearance Appearance { get => AppearancesSmall.Appearance; set => AppearancesSmall.Appearance = value; }
		public Appearance HotTrackAppearance { get => AppearancesSmall.HotTrackAppearance; set => AppearancesSmall.HotTrackAppearance = value; }
		public int ContainerHeight { get; set; } = -1;
		public ItemSortType ItemSort { get; set; }
		public DefaultableBoolean AllowDrag { get; set; }
		public DefaultableBoolean ShowToolTips { get; set; }
		public DefaultableBoolean Enabled { get; set; }
		public DefaultableBoolean HeaderVisible { get; set; }
		public string NavigationPaneCollapsedGroupAreaText { get; set; }
	}

	public class ItemSettings
	{
		public ExplorerBarAppearances AppearancesSmall { get; } = new ExplorerBarAppearances();
		public ExplorerBarAppearances AppearancesLarge { get; } = new ExplorerBarAppearances();
		public Appearance Appearance { get => AppearancesSmall.Appearance; set => AppearancesSmall.Appearance = value; }
		public Appearance HotTrackAppearance { get => AppearancesSmall.HotTrackAppearance; set => AppearancesSmall.HotTrackAppearance = value; }
		public ItemStyle Style { get; set; }
		/// <summary>
		/// Drag settings are only stored, so items cannot be dragged here. Infragistics lets items
		/// be moved or copied by dragging.
		/// </summary>
		public ItemDragStyle AllowDragMove { get; set; }
		public ItemDragStyle AllowDragCopy { get; set; }
		public DefaultableBoolean ShowToolTips { get; set; }
	}

	/// <summary>An item of a group: a command, a state button or a label.</summary>
	public class UltraExplorerBarItem : KeyedSubObjectBase
	{
		private string text;
		private bool isChecked;
		private bool visible = true;

		public UltraExplorerBarItem() { }

		public UltraExplorerBarItem(string key) { Key = key; }

		public UltraExplorerBarItem(string key, string text) : this(key) { this.text = text; }

		public UltraExplorerBarGroup Group { get; internal set; }
		public UltraExplorerBar ExplorerBar => Group?.ExplorerBar;
		public ItemSettings Settings { get; } = new ItemSettings();
		public string Text { get { return text ?? Key; } set { text = value; ExplorerBar?.Dirty(); } }
		public bool Visible { get { return visible; } set { visible = value; ExplorerBar?.Dirty(); } }
		public bool Enabled { get; set; } = true;
		public string ToolTipText { get; set; }
		public int Index => Group == null ? -1 : Group.Items.IndexOf(this);
		/// <summary>Whether the item is the explorer bar's active item; setting it makes it so.</summary>
		public bool Active
		{
			get { return ExplorerBar != null && ExplorerBar.ActiveItem == this; }
			set
			{
				if (ExplorerBar == null)
					return;
				if (value)
					ExplorerBar.ActiveItem = this;
				else if (ExplorerBar.ActiveItem == this)
					ExplorerBar.ActiveItem = null;
			}
		}

		public bool Selected { get; set; }

		/// <summary>Check state of a state-button item; ItemCheckStateChanged follows a change.</summary>
		public bool Checked
		{
			get { return isChecked; }
			set
			{
				if (isChecked == value)
					return;
				isChecked = value;
				ExplorerBar?.OnItemCheckStateChanged(this);
			}
		}

		/// <summary>Scrolls the explorer bar so that the item shows, its group opened first; scrollToTop puts it at the top of the area.</summary>
		public void EnsureItemInView(bool scrollToTop) => ExplorerBar?.ScrollTo(this, scrollToTop);
	}

	public class UltraExplorerBarItemsCollection : KeyedSubObjectsCollectionBase<UltraExplorerBarItem>
	{
		private readonly UltraExplorerBarGroup group;

		internal UltraExplorerBarItemsCollection(UltraExplorerBarGroup group) { this.group = group; }

		protected override void OnAdding(UltraExplorerBarItem item) => item.Group = group;

		protected override void OnRemoved(UltraExplorerBarItem item) => group.ExplorerBar?.Dirty();

		public override int Add(UltraExplorerBarItem item)
		{
			int index = base.Add(item);
			group.ExplorerBar?.Dirty();
			return index;
		}

		public UltraExplorerBarItem Add(string key, string text)
		{
			var item = new UltraExplorerBarItem(key, text);
			Add(item);
			return item;
		}

		public UltraExplorerBarItem Add(string key) => Add(key, key);

		public void AddRange(UltraExplorerBarItem[] items) => base.AddRange(items);
	}

	/// <summary>A group: header and either items or a container control.</summary>
	public class UltraExplorerBarGroup : KeyedSubObjectBase
	{
		private string text;
		private bool expanded = true;
		private bool visible = true;

		public UltraExplorerBarGroup()
		{
			Items = new UltraExplorerBarItemsCollection(this);
		}

		public UltraExplorerBarGroup(string key) : this() { Key = key; }

		public UltraExplorerBarGroup(string key, string text) : this(key) { this.text = text; }

		public UltraExplorerBar ExplorerBar { get; internal set; }
		public UltraExplorerBarItemsCollection Items { get; }
		public GroupSettings Settings { get; } = new GroupSettings();
		public UltraExplorerBarContainerControl Container { get; set; }
		public string Text { get { return text ?? Key; } set { text = value; ExplorerBar?.Dirty(); } }
		public bool Visible { get { return visible; } set { visible = value; ExplorerBar?.Dirty(); } }
		public bool Enabled { get; set; } = true;
		public string ToolTipText { get; set; }
		public int Index => ExplorerBar == null ? -1 : ExplorerBar.Groups.IndexOf(this);
		/// <summary>Whether the group is the explorer bar's selected group; setting it selects the group.</summary>
		public bool Selected
		{
			get { return ExplorerBar != null && ExplorerBar.SelectedGroup == this; }
			set
			{
				if (ExplorerBar == null)
					return;
				if (value)
					ExplorerBar.SelectedGroup = this;
				else if (ExplorerBar.SelectedGroup == this)
					ExplorerBar.SelectedGroup = null;
			}
		}
		public bool Active => ExplorerBar != null && ExplorerBar.ActiveGroup == this;

		public bool Expanded
		{
			get { return expanded; }
			set
			{
				if (expanded == value)
					return;
				if (ExplorerBar != null && !ExplorerBar.RaiseGroupExpanding(this, value))
					return;
				expanded = value;
				ExplorerBar?.Dirty();
			}
		}

		public void EnsureGroupInView() => ExplorerBar?.ScrollTo(this);
	}

	public class UltraExplorerBarGroupsCollection : KeyedSubObjectsCollectionBase<UltraExplorerBarGroup>
	{
		private readonly UltraExplorerBar bar;

		internal UltraExplorerBarGroupsCollection(UltraExplorerBar bar) { this.bar = bar; }

		protected override void OnAdding(UltraExplorerBarGroup item) => item.ExplorerBar = bar;

		protected override void OnRemoved(UltraExplorerBarGroup item) => bar.Dirty();

		public override int Add(UltraExplorerBarGroup item)
		{
			int index = base.Add(item);
			bar.Dirty();
			return index;
		}

		public UltraExplorerBarGroup Add(string key, string text)
		{
			var group = new UltraExplorerBarGroup(key, text);
			Add(group);
			return group;
		}

		public void AddRange(UltraExplorerBarGroup[] groups) => base.AddRange(groups);
	}

	/// <summary>Control holding what a group shows instead of items.</summary>
	public class UltraExplorerBarContainerControl : Panel
	{
	}

	#region Events
	public class ItemEventArgs : EventArgs
	{
		public ItemEventArgs(UltraExplorerBarItem item) { Item = item; }
		public UltraExplorerBarItem Item { get; }
	}

	public class GroupEventArgs : EventArgs
	{
		public GroupEventArgs(UltraExplorerBarGroup group) { Group = group; }
		public UltraExplorerBarGroup Group { get; }
	}

	public class CancelableGroupEventArgs : CancelEventArgs
	{
		public CancelableGroupEventArgs(UltraExplorerBarGroup group) { Group = group; }
		public UltraExplorerBarGroup Group { get; }
	}

	public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);
	public delegate void ItemDoubleClickEventHandler(object sender, ItemEventArgs e);
	public delegate void ItemCheckStateChangedEventHandler(object sender, ItemEventArgs e);
	public delegate void GroupEventHandler(object sender, GroupEventArgs e);
	public delegate void CancelableGroupEventHandler(object sender, CancelableGroupEventArgs e);

	public enum ExplorerBarEventIds { ItemClick, ItemDoubleClick, ItemCheckStateChanged, GroupClick, GroupExpanding, GroupCollapsing, SelectedGroupChanging, SelectedGroupChanged, ActiveItemChanged }

	public class ExplorerBarEventManager
	{
		private readonly HashSet<ExplorerBarEventIds> disabled = new HashSet<ExplorerBarEventIds>();
		public bool AllEventsEnabled { get; set; } = true;
		public bool IsEnabled(ExplorerBarEventIds id) => AllEventsEnabled && !disabled.Contains(id);
		public void SetEnabled(ExplorerBarEventIds id, bool enabled) { if (enabled) disabled.Remove(id); else disabled.Add(id); }
	}
	#endregion

	#region Elements
	public class UltraExplorerBarUIElement : ControlUIElementBase
	{
		public UltraExplorerBarUIElement(UltraExplorerBar bar) : base(bar, bar) { }
	}

	public class GroupUIElement : UIElement
	{
		public GroupUIElement(UIElement parent, UltraExplorerBarGroup group) : base(parent) { Context = group; }
		public UltraExplorerBarGroup Group => Context as UltraExplorerBarGroup;
	}

	public class GroupAreaUIElement : UIElement
	{
		public GroupAreaUIElement(UIElement parent) : base(parent) { }
	}

	public class ItemUIElement : UIElement
	{
		public ItemUIElement(UIElement parent, UltraExplorerBarItem item) : base(parent) { Context = item; }
		public UltraExplorerBarItem Item => Context as UltraExplorerBarItem;
	}

	public class NavigationAreaUIElement : UIElement
	{
		public NavigationAreaUIElement(UIElement parent) : base(parent) { }
	}

	public class NavigationSplitterBarUIElement : UIElement
	{
		public NavigationSplitterBarUIElement(UIElement parent) : base(parent) { }
	}

	public class OutlookStyleBand : UIElement
	{
		public OutlookStyleBand(UIElement parent) : base(parent) { }
	}

	public class OutlookStyleBandTabItem : UIElement
	{
		public OutlookStyleBandTabItem(UIElement parent, UltraExplorerBarGroup group) : base(parent) { Context = group; }
	}
	#endregion

	/// <summary>Groups stacked with their headers; an expanded group shows its item buttons or its container. In navigation-pane and list-bar styles only the selected group is open.</summary>
	public class UltraExplorerBar : UltraControlBase
	{
		private readonly Panel area = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
		private readonly Dictionary<UltraExplorerBarGroup, Control> headers = new Dictionary<UltraExplorerBarGroup, Control>();
		private readonly Dictionary<UltraExplorerBarItem, Control> itemControls = new Dictionary<UltraExplorerBarItem, Control>();
		private UltraExplorerBarGroup selectedGroup;
		private UltraExplorerBarGroup activeGroup;
		private UltraExplorerBarItem activeItem;
		private int updateCount;
		private bool dirtyPosted;

		public UltraExplorerBar()
		{
			Groups = new UltraExplorerBarGroupsCollection(this);
			Controls.Add(area);
		}

		public UltraExplorerBarGroupsCollection Groups { get; }
		public GroupSettings GroupSettings { get; } = new GroupSettings();
		public ItemSettings ItemSettings { get; } = new ItemSettings();
		public ExplorerBarEventManager EventManager { get; } = new ExplorerBarEventManager();
		public UltraExplorerBarStyle Style { get; set; }
		public NavigationPaneExpandedState NavigationPaneExpandedState { get; set; }
		public AutoScrollStyle AutoScrollStyle { get; set; }
		public Size ImageSizeSmall { get; set; } = new Size(16, 16);
		public Size ImageSizeLarge { get; set; } = new Size(32, 32);
		/// <summary>
		/// ShowDefaultContextMenu, AutoScrollStyle, NavigationPaneExpandedState and the navigation
		/// sizes and limits are only stored, and the layout ignores them. Infragistics applies them
		/// to its menu, its scrolling and its navigation pane.
		/// </summary>
		public bool ShowDefaultContextMenu { get; set; } = true;
		public Appearance NavigationSplitterAppearance { get; set; } = new Appearance();
		public Appearance NavigationOverflowButtonAreaAppearance { get; set; } = new Appearance();
		public Size NavigationPaneFlyoutMinimumSize { get; set; }
		public int NavigationPaneCollapsedWidth { get; set; }
		public int NavigationMaxGroupHeaders { get; set; } = -1;
		public bool IsUpdating => updateCount > 0;
		public override ContextMenuStrip ContextMenuStrip { get { return area.ContextMenuStrip; } set { area.ContextMenuStrip = value; } }

		public event ItemClickEventHandler ItemClick;
		public event ItemDoubleClickEventHandler ItemDoubleClick;
		public event ItemCheckStateChangedEventHandler ItemCheckStateChanged;
		public event GroupEventHandler GroupClick;
		public event CancelableGroupEventHandler GroupExpanding;
		public event CancelableGroupEventHandler GroupCollapsing;
		public event CancelableGroupEventHandler SelectedGroupChanging;
		public event GroupEventHandler SelectedGroupChanged;
		public event ItemClickEventHandler ActiveItemChanged;

		/// <summary>
		/// Only Listbar and OutlookNavigationPane change the layout, leaving one group open. Every
		/// other style, Toolbox and VisualStudio2005Toolbox included, gets the same stacked headers
		/// here, while Infragistics draws each style in its own way.
		/// </summary>
		private bool SingleGroupOpen => Style == UltraExplorerBarStyle.Listbar || Style == UltraExplorerBarStyle.OutlookNavigationPane;

		public UltraExplorerBarGroup SelectedGroup
		{
			get { return selectedGroup ?? (SingleGroupOpen ? Groups.FirstOrDefault(g => g.Visible) : null); }
			set
			{
				if (selectedGroup == value)
					return;
				if (value != null && EventManager.IsEnabled(ExplorerBarEventIds.SelectedGroupChanging))
				{
					var args = new CancelableGroupEventArgs(value);
					SelectedGroupChanging?.Invoke(this, args);
					if (args.Cancel)
						return;
				}
				selectedGroup = value;
				activeGroup = value;
				Dirty();
				if (EventManager.IsEnabled(ExplorerBarEventIds.SelectedGroupChanged))
					SelectedGroupChanged?.Invoke(this, new GroupEventArgs(value));
			}
		}

		public UltraExplorerBarGroup ActiveGroup { get { return activeGroup; } set { activeGroup = value; } }

		public UltraExplorerBarItem ActiveItem
		{
			get { return activeItem; }
			set
			{
				if (activeItem == value)
					return;
				activeItem = value;
				if (value != null && EventManager.IsEnabled(ExplorerBarEventIds.ActiveItemChanged))
					ActiveItemChanged?.Invoke(this, new ItemEventArgs(value));
			}
		}

		/// <summary>The item with this key in any group.</summary>
		public UltraExplorerBarItem GetItemByKey(string key) => Groups.SelectMany(g => g.Items).FirstOrDefault(i => string.Equals(i.Key, key, StringComparison.OrdinalIgnoreCase));

		/// <summary>The item shown at a point of the control.</summary>
		public UltraExplorerBarItem ItemFromPoint(Point clientPoint)
		{
			foreach (var pair in itemControls)
			{
				var bounds = area.RectangleToClient(pair.Value.RectangleToScreen(pair.Value.ClientRectangle));
				bounds.Offset(area.Left, area.Top);
				if (pair.Value.Visible && bounds.Contains(clientPoint))
					return pair.Key;
			}
			return null;
		}

		public UltraExplorerBarItem ItemFromPoint(int x, int y) => ItemFromPoint(new Point(x, y));

		internal bool RaiseGroupExpanding(UltraExplorerBarGroup group, bool expand)
		{
			var args = new CancelableGroupEventArgs(group);
			if (EventManager.IsEnabled(expand ? ExplorerBarEventIds.GroupExpanding : ExplorerBarEventIds.GroupCollapsing))
				(expand ? GroupExpanding : GroupCollapsing)?.Invoke(this, args);
			return !args.Cancel;
		}

		internal void OnItemCheckStateChanged(UltraExplorerBarItem item)
		{
			Control control;
			if (itemControls.TryGetValue(item, out control) && control is CheckBox)
				((CheckBox)control).Checked = item.Checked;
			if (EventManager.IsEnabled(ExplorerBarEventIds.ItemCheckStateChanged))
				ItemCheckStateChanged?.Invoke(this, new ItemEventArgs(item));
		}

		internal void ScrollTo(UltraExplorerBarGroup group)
		{
			Control header;
			if (headers.TryGetValue(group, out header))
				area.ScrollControlIntoView(header);
		}

		/// <summary>Opens the item's group and scrolls its control into view, to the top of the area when asked.</summary>
		internal void ScrollTo(UltraExplorerBarItem item, bool toTop)
		{
			var group = item.Group;
			if (group == null)
				return;
			if (SingleGroupOpen)
				SelectedGroup = group;
			else
				group.Expanded = true;
			Control control;
			if (!itemControls.TryGetValue(item, out control))
			{
				Rebuild();
				if (!itemControls.TryGetValue(item, out control))
					return;
			}
			if (toTop)
				area.AutoScrollPosition = new Point(-area.AutoScrollPosition.X, control.Top - area.AutoScrollPosition.Y);
			else
				area.ScrollControlIntoView(control);
		}

		public void BeginUpdate() => updateCount++;

		public void EndUpdate()
		{
			if (updateCount > 0 && --updateCount == 0)
				Rebuild();
		}

		/// <summary>Ends one BeginUpdate; the control is invalidated only when <paramref name="invalidate"/> is set.</summary>
		public void EndUpdate(bool invalidate)
		{
			EndUpdate();
			if (invalidate)
				Invalidate();
		}

		internal void Dirty()
		{
			if (updateCount > 0 || dirtyPosted || !IsHandleCreated || IsDisposed)
				return;
			dirtyPosted = true;
			BeginInvoke((Action)(() => { dirtyPosted = false; Rebuild(); }));
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Rebuild();
		}

		/// <summary>
		/// Only the Image of the small appearances is used, so colors, fonts, large images and the
		/// hot-track and checked appearances have no effect here. Infragistics applies all of them.
		/// </summary>
		private static Image ImageOf(ExplorerBarAppearances own, ExplorerBarAppearances shared) => own.Appearance.Image as Image ?? shared.Appearance.Image as Image;

		/// <summary>Lays out the group headers and the open groups' items or containers from top to bottom.</summary>
		private void Rebuild()
		{
			if (updateCount > 0 || IsDisposed)
				return;
			area.SuspendLayout();
			foreach (var container in Groups.Select(g => g.Container).Where(c => c != null))
				if (container.Parent == area) area.Controls.Remove(container);
			foreach (Control old in area.Controls.Cast<Control>().ToArray())
			{
				area.Controls.Remove(old);
				old.Dispose();
			}
			headers.Clear();
			itemControls.Clear();
			var controls = new List<Control>();
			var open = SingleGroupOpen ? SelectedGroup : null;
			foreach (var group in Groups.Where(g => g.Visible))
			{
				var captured = group;
				var header = new Button { Text = group.Text, Dock = DockStyle.Top, Height = Font.Height + 12, TextAlign = ContentAlignment.MiddleLeft, FlatStyle = FlatStyle.Flat, Image = ImageOf(group.Settings.AppearancesSmall, GroupSettings.AppearancesSmall), ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText, Enabled = group.Enabled };
				header.Click += (s, e) =>
				{
					if (SingleGroupOpen)
						SelectedGroup = captured;
					else
						captured.Expanded = !captured.Expanded;
					activeGroup = captured;
					GroupClick?.Invoke(this, new GroupEventArgs(captured));
				};
				headers[group] = header;
				controls.Add(header);
				bool isOpen = SingleGroupOpen ? group == open : group.Expanded;
				if (!isOpen)
					continue;
				if (group.Container != null)
				{
					group.Container.Dock = SingleGroupOpen ? DockStyle.Fill : DockStyle.Top;
					if (!SingleGroupOpen && group.Settings.ContainerHeight > 0)
						group.Container.Height = group.Settings.ContainerHeight;
					controls.Add(group.Container);
					continue;
				}
				var items = group.Items.Where(i => i.Visible);
				var sort = group.Settings.ItemSort != ItemSortType.Default ? group.Settings.ItemSort : GroupSettings.ItemSort;
				if (sort == ItemSortType.Ascending) items = items.OrderBy(i => i.Text);
				else if (sort == ItemSortType.Descending) items = items.OrderByDescending(i => i.Text);
				foreach (var item in items)
					controls.Add(CreateItemControl(item));
			}
			for (int i = controls.Count - 1; i >= 0; i--)
			{
				if (controls[i].Dock == DockStyle.None)
					controls[i].Dock = DockStyle.Top;
				area.Controls.Add(controls[i]);
			}
			area.ResumeLayout(true);
		}

		private Control CreateItemControl(UltraExplorerBarItem item)
		{
			var style = item.Settings.Style != ItemStyle.Default ? item.Settings.Style : ItemSettings.Style;
			Control control;
			if (style == ItemStyle.Separator)
				control = new Label { Height = 2, BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D };
			else if (style == ItemStyle.Label)
				control = new Label { Text = item.Text, Height = Font.Height + 8, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(20, 0, 0, 0) };
			else if (style == ItemStyle.StateButton || style == ItemStyle.CheckBox || style == ItemStyle.OptionButton)
			{
				var check = new CheckBox { Text = item.Text, Checked = item.Checked, Height = Font.Height + 10, Padding = new Padding(16, 0, 0, 0), Enabled = item.Enabled };
				check.CheckedChanged += (s, e) => item.Checked = check.Checked;
				control = check;
			}
			else
			{
				var button = new Button { Text = item.Text, Height = Font.Height + 10, TextAlign = ContentAlignment.MiddleLeft, FlatStyle = FlatStyle.Flat, Padding = new Padding(16, 0, 0, 0), Enabled = item.Enabled, Image = ImageOf(item.Settings.AppearancesSmall, ItemSettings.AppearancesSmall), ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText };
				button.FlatAppearance.BorderSize = 0;
				control = button;
			}
			control.Click += (s, e) =>
			{
				ActiveItem = item;
				if (EventManager.IsEnabled(ExplorerBarEventIds.ItemClick))
					ItemClick?.Invoke(this, new ItemEventArgs(item));
			};
			control.DoubleClick += (s, e) =>
			{
				if (EventManager.IsEnabled(ExplorerBarEventIds.ItemDoubleClick))
					ItemDoubleClick?.Invoke(this, new ItemEventArgs(item));
			};
			control.MouseDown += (s, e) => OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X + control.Left, e.Y + control.Top, e.Delta));
			control.MouseMove += (s, e) => OnMouseMove(new MouseEventArgs(e.Button, e.Clicks, e.X + control.Left, e.Y + control.Top, e.Delta));
			control.MouseUp += (s, e) => OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + control.Left, e.Y + control.Top, e.Delta));
			itemControls[item] = control;
			return control;
		}

		public override UIElement ElementFromPoint(Point clientPoint)
		{
			var item = ItemFromPoint(clientPoint);
			var root = new UltraExplorerBarUIElement(this);
			return item == null ? (UIElement)root : new ItemUIElement(new GroupUIElement(root, item.Group), item);
		}
	}
}
