// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinTabControl, Infragistics.Win.UltraWinTabs): the tab control with its tabs and pages.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>
	/// Keeps a tab strip and its pages in step. Tabs join the control through the tabs collection.
	/// Selecting a tab first raises the cancellable changing event, then shows that tab's page
	/// sized to the display rectangle, moves the shared page's controls onto it and makes the tab
	/// active. Layout recomputes the header rectangles that painting and mouse hit tests read, and
	/// it is held back between BeginUpdate and the last EndUpdate. MoveTab silences the
	/// collection's remove hook so that reordering a tab keeps the selection.
	/// </summary>
	public enum TabLayoutStyle { Default = 0, SingleRowAutoSize, SingleRowFixed, SingleRowSizeToFit, SingleRowTabsPerRow, MultiRowAutoSize, MultiRowFixed, MultiRowSizeToFit, MultiRowTabsPerRow }
	public enum TabOrientation { Default = 0, TopLeft, TopRight, BottomLeft, BottomRight, LeftTop, LeftBottom, RightTop, RightBottom }
	public enum TextOrientation { Default = 0, Horizontal, Vertical, VerticalLeftFacing, VerticalRightFacing }
	public enum TabCloseButtonLocation { Default = 0, None, HeaderArea, Tab }
	public enum TabCloseButtonVisibility { Default = 0, Always, Never, WhenSelected, WhenSelectedOrHotTracked }
	public enum ScrollButtons { Default = 0, None, Always, Auto }

	/// <summary>The element of a tab's header.</summary>
	public class TabItemUIElement : UIElement
	{
		public TabItemUIElement(UIElement parent, object tab) : base(parent) { Context = tab; }

		/// <summary>The tab this header belongs to.</summary>
		public object TabItem => Context;
	}
}

namespace Infragistics.Win.UltraWinTabControl
{
	using Infragistics.Win.UltraWinTabs;

	public enum UltraTabControlStyle { Default = 0, Flat, PropertyPage, PropertyPage2003, Excel, VisualStudio, VisualStudio2005, WindowsXP, Office2003, Office2007Ribbon, Office2010Ribbon, BoxedAppFlat, ButtonSide, ButtonSquare, ExplorerBarGroup, Wizard, StateButtons, NotePage, NotePageFlat }
	public enum UltraTabControlAction { FirstTab, LastTab, NextTab, PrevTab, NextTabPreferVisible, PrevTabPreferVisible, FirstTabItem, LastTabItem, NextTabItem, PreviousTabItem, SelectActiveTab }

	/// <summary>Page shown while its tab is selected.</summary>
	public class UltraTabPageControl : Panel
	{
		public UltraTab Tab { get; internal set; }
		public UltraTabControl TabControl => Parent as UltraTabControl;
	}

	/// <summary>Page whose controls show on every tab.</summary>
	public class UltraTabSharedControlsPage : UltraTabPageControl
	{
	}

	/// <summary>A tab: its header text and its page.</summary>
	public class UltraTab : KeyedSubObjectBase
	{
		private string text;
		private bool visible = true;
		private UltraTabPageControl tabPage;

		public UltraTab() { }

		/// <summary>A tab that shows the shared controls page's controls (or not).</summary>
		public UltraTab(bool useSharedControls) { UseSharedControls = useSharedControls; }

		public bool UseSharedControls { get; set; } = true;

		public UltraTab(string key, string text)
		{
			Key = key;
			this.text = text;
		}

		public UltraTabControl TabControl { get; internal set; }

		public UltraTabPageControl TabPage
		{
			get { return tabPage; }
			set { tabPage = value; if (value != null) value.Tab = this; }
		}

		public string Text { get { return text ?? Key; } set { text = value; TabControl?.LayoutTabs(); } }
		public bool Visible { get { return visible; } set { visible = value; TabControl?.LayoutTabs(); } }
		public bool Enabled { get; set; } = true;
		public string ToolTipText { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
		public Appearance SelectedAppearance { get; set; } = new Appearance();
		public Appearance ClientAreaAppearance { get; set; } = new Appearance();
		public int FixedWidth { get; set; }
		public DefaultableBoolean AllowClosing { get; set; }
		public int Index => TabControl == null ? -1 : TabControl.Tabs.IndexOf(this);
		/// <summary>Place among the visible tabs; setting it moves the tab there.</summary>
		public int VisibleIndex
		{
			get { return TabControl == null || !visible ? -1 : TabControl.Tabs.Where(t => t.Visible).ToList().IndexOf(this); }
			set { TabControl?.MoveTab(this, value); }
		}
		public bool Selected
		{
			get { return TabControl != null && TabControl.SelectedTab == this; }
			set { if (value && TabControl != null) TabControl.SelectedTab = this; }
		}
		public bool Active => TabControl != null && TabControl.ActiveTab == this;

		public void Close() => TabControl?.CloseTab(this);
	}

	public class UltraTabsCollection : KeyedSubObjectsCollectionBase<UltraTab>
	{
		private readonly UltraTabControl owner;

		internal UltraTabsCollection(UltraTabControl owner) { this.owner = owner; }

		protected override void OnAdding(UltraTab item) => item.TabControl = owner;

		internal bool Silent { get; set; }

		protected override void OnRemoved(UltraTab item)
		{
			if (Silent)
				return;
			item.TabControl = null;
			owner.OnTabRemoved(item);
		}

		public override int Add(UltraTab item)
		{
			int index = base.Add(item);
			owner.OnTabAdded(item);
			return index;
		}

		/// <summary>Adds a tab with a new page of its own.</summary>
		public UltraTab Add(string key, string text)
		{
			var tab = new UltraTab(key, text) { TabPage = new UltraTabPageControl() };
			owner.Controls.Add(tab.TabPage);
			Add(tab);
			return tab;
		}

		public void AddRange(UltraTab[] tabs)
		{
			foreach (var tab in tabs)
				Add(tab);
		}
	}

	#region Events
	public class SelectedTabChangedEventArgs : EventArgs
	{
		public SelectedTabChangedEventArgs(UltraTab previousSelectedTab, UltraTab tab) { PreviousSelectedTab = previousSelectedTab; Tab = tab; }
		public UltraTab PreviousSelectedTab { get; }
		public UltraTab Tab { get; }
	}

	public class SelectedTabChangingEventArgs : CancelEventArgs
	{
		public SelectedTabChangingEventArgs(UltraTab tab) { Tab = tab; }
		public UltraTab Tab { get; }
	}

	public class ActiveTabChangedEventArgs : EventArgs
	{
		public ActiveTabChangedEventArgs(UltraTab previousActiveTab, UltraTab tab) { PreviousActiveTab = previousActiveTab; Tab = tab; }
		public UltraTab PreviousActiveTab { get; }
		public UltraTab Tab { get; }
	}

	public class ActiveTabChangingEventArgs : CancelEventArgs
	{
		public ActiveTabChangingEventArgs(UltraTab tab) { Tab = tab; }
		public UltraTab Tab { get; }
	}

	public class TabClosedEventArgs : EventArgs
	{
		public TabClosedEventArgs(UltraTab tab) { Tab = tab; }
		public UltraTab Tab { get; }
	}

	public class TabClosingEventArgs : CancelEventArgs
	{
		public TabClosingEventArgs(UltraTab tab) { Tab = tab; }
		public UltraTab Tab { get; }
	}

	public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);
	public delegate void SelectedTabChangingEventHandler(object sender, SelectedTabChangingEventArgs e);
	public delegate void ActiveTabChangedEventHandler(object sender, ActiveTabChangedEventArgs e);
	public delegate void ActiveTabChangingEventHandler(object sender, ActiveTabChangingEventArgs e);
	public delegate void TabClosedEventHandler(object sender, TabClosedEventArgs e);
	public delegate void TabClosingEventHandler(object sender, TabClosingEventArgs e);

	public enum TabControlEventIds { SelectedTabChanged, SelectedTabChanging, ActiveTabChanged, ActiveTabChanging, TabClosed, TabClosing }

	public class TabControlEventManager
	{
		private readonly HashSet<TabControlEventIds> disabled = new HashSet<TabControlEventIds>();
		public bool AllEventsEnabled { get; set; } = true;
		public bool IsEnabled(TabControlEventIds id) => AllEventsEnabled && !disabled.Contains(id);
		public void SetEnabled(TabControlEventIds id, bool enabled) { if (enabled) disabled.Remove(id); else disabled.Add(id); }
	}
	#endregion

	/// <summary>Tab headers drawn along the top (none in wizard style); the selected tab's page fills the rest and shows the shared controls too.</summary>
	public class UltraTabControl : UltraControlBase
	{
		private UltraTab selectedTab;
		private UltraTab activeTab;
		private UltraTabSharedControlsPage sharedControlsPage;
		private readonly List<KeyValuePair<UltraTab, Rectangle>> headers = new List<KeyValuePair<UltraTab, Rectangle>>();
		private int updateCount;
		private UltraTabControlStyle style;
		private readonly HashSet<Control> sharedControls = new HashSet<Control>();

		public UltraTabControl()
		{
			Tabs = new UltraTabsCollection(this);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ContainerControl, true);
		}

		#region Properties
		public UltraTabsCollection Tabs { get; }
		public TabControlEventManager EventManager { get; } = new TabControlEventManager();
		public UltraTabControlStyle Style { get { return style; } set { style = value; LayoutTabs(); } }
		/// <summary>
		/// Of the orientations, only the two bottom ones change anything in this stub: they put the
		/// headers below the pages. Left and right orientations still draw the headers along the
		/// top, unlike the Infragistics tab control, which places them on that side.
		/// </summary>
		public TabOrientation TabOrientation { get; set; }
		/// <summary>
		/// The multi-row styles still lay every header in a single row with no scrolling in this
		/// stub, unlike Infragistics, which wraps headers into rows. The only layout style that
		/// changes a header's width here is SingleRowFixed with a positive TabSize width.
		/// </summary>
		public TabLayoutStyle TabLayoutStyle { get; set; }
		/// <summary>
		/// TextOrientation, CloseButtonLocation, TabButtonStyle and ShowTabListButton are only
		/// stored in this stub and change nothing that is drawn. Infragistics uses them for
		/// vertical text, close buttons, button-style tabs and the tab list button.
		/// </summary>
		public TextOrientation TextOrientation { get; set; }
		public TabCloseButtonLocation CloseButtonLocation { get; set; }
		public UIElementButtonStyle TabButtonStyle { get; set; }
		public bool AllowTabClosing { get; set; }
		public DefaultableBoolean ShowTabListButton { get; set; }
		/// <summary>
		/// SpaceAfterTabs, InterRowSpacing and TabPadding are ignored by layout in this stub.
		/// SpaceBeforeTabs and InterTabSpacing are the only spacing values that move the headers.
		/// </summary>
		public DefaultableInteger SpaceBeforeTabs { get; set; }
		public DefaultableInteger SpaceAfterTabs { get; set; }
		public DefaultableInteger InterTabSpacing { get; set; }
		public DefaultableInteger InterRowSpacing { get; set; }
		public Size TabSize { get; set; }
		public Size TabPadding { get; set; }
		public int MinTabWidth { get; set; }
		public Size ImageSize { get; set; } = new Size(16, 16);
		public ImageList ImageList { get; set; }
		public Appearance SelectedTabAppearance { get; set; } = new Appearance();
		public Appearance ActiveTabAppearance { get; set; } = new Appearance();
		public Appearance HotTrackAppearance { get; set; } = new Appearance();
		public Appearance TabHeaderAreaAppearance { get; set; } = new Appearance();
		public Appearance ClientAreaAppearance { get; set; } = new Appearance();
		public bool IsUpdating => updateCount > 0;
		public UIElement UIElement => new ControlUIElementBase(this, this);

		public UltraTabSharedControlsPage SharedControlsPage
		{
			get { return sharedControlsPage; }
			set { sharedControlsPage = value; if (value != null) value.Visible = false; ShowSelectedPage(); }
		}

		/// <summary>The shown tab (SelectedTabChanging may cancel, SelectedTabChanged follows).</summary>
		public UltraTab SelectedTab
		{
			get { return selectedTab; }
			set
			{
				if (selectedTab == value || (value != null && value.TabControl != this))
					return;
				if (value != null && !Initializing && EventManager.IsEnabled(TabControlEventIds.SelectedTabChanging))
				{
					var args = new SelectedTabChangingEventArgs(value);
					OnSelectedTabChanging(args);
					if (args.Cancel)
						return;
				}
				var previous = selectedTab;
				selectedTab = value;
				ShowSelectedPage();
				SetActive(value);
				if (!Initializing && EventManager.IsEnabled(TabControlEventIds.SelectedTabChanged))
					OnSelectedTabChanged(new SelectedTabChangedEventArgs(previous, value));
			}
		}

		public UltraTab ActiveTab
		{
			get { return activeTab; }
			set { SelectedTab = value; SetActive(value); }
		}
		#endregion

		#region Events
		public event SelectedTabChangedEventHandler SelectedTabChanged;
		public event SelectedTabChangingEventHandler SelectedTabChanging;
		public event ActiveTabChangedEventHandler ActiveTabChanged;
		public event ActiveTabChangingEventHandler ActiveTabChanging;
		public event TabClosedEventHandler TabClosed;
		public event TabClosingEventHandler TabClosing;

		protected virtual void OnSelectedTabChanged(SelectedTabChangedEventArgs e) => SelectedTabChanged?.Invoke(this, e);
		protected virtual void OnSelectedTabChanging(SelectedTabChangingEventArgs e) => SelectedTabChanging?.Invoke(this, e);
		#endregion

		private void SetActive(UltraTab tab)
		{
			if (activeTab == tab)
				return;
			if (tab != null && EventManager.IsEnabled(TabControlEventIds.ActiveTabChanging))
			{
				var args = new ActiveTabChangingEventArgs(tab);
				ActiveTabChanging?.Invoke(this, args);
				if (args.Cancel)
					return;
			}
			var previous = activeTab;
			activeTab = tab;
			if (EventManager.IsEnabled(TabControlEventIds.ActiveTabChanged))
				ActiveTabChanged?.Invoke(this, new ActiveTabChangedEventArgs(previous, tab));
			Invalidate();
		}

		internal void OnTabAdded(UltraTab tab)
		{
			if (tab.TabPage != null && tab.TabPage.Parent != this)
				Controls.Add(tab.TabPage);
			if (selectedTab == null && tab.Visible)
				SelectedTab = tab;
			else
				ShowSelectedPage();
		}

		internal void OnTabRemoved(UltraTab tab)
		{
			if (selectedTab == tab)
			{
				selectedTab = null;
				SelectedTab = Tabs.FirstOrDefault(t => t.Visible);
			}
			if (activeTab == tab)
				activeTab = selectedTab;
			LayoutTabs();
		}

		internal void MoveTab(UltraTab tab, int visibleIndex)
		{
			var visible = Tabs.Where(t => t.Visible && t != tab).ToList();
			var before = visibleIndex >= 0 && visibleIndex < visible.Count ? visible[visibleIndex] : null;
			var selected = selectedTab;
			BeginUpdate();
			Tabs.Silent = true;
			Tabs.Remove(tab);
			Tabs.Insert(before == null ? Tabs.Count : Tabs.IndexOf(before), tab);
			Tabs.Silent = false;
			selectedTab = selected;
			EndUpdate();
		}

		internal void CloseTab(UltraTab tab)
		{
			var args = new TabClosingEventArgs(tab);
			TabClosing?.Invoke(this, args);
			if (args.Cancel)
				return;
			tab.Visible = false;
			if (selectedTab == tab)
				SelectedTab = Tabs.FirstOrDefault(t => t.Visible && t != tab);
			TabClosed?.Invoke(this, new TabClosedEventArgs(tab));
		}

		public void BeginUpdate() => updateCount++;

		public void EndUpdate()
		{
			if (updateCount > 0 && --updateCount == 0)
				LayoutTabs();
		}

		/// <summary>Ends one BeginUpdate; the control is invalidated only when <paramref name="invalidate"/> is set.</summary>
		public void EndUpdate(bool invalidate)
		{
			EndUpdate();
			if (invalidate)
				Invalidate();
		}

		public override void EndInit()
		{
			base.EndInit();
			if (selectedTab == null)
				SelectedTab = Tabs.FirstOrDefault(t => t.Visible);
			ShowSelectedPage();
		}

		private bool ShowsHeaders => style != UltraTabControlStyle.Wizard;

		private int HeaderHeight => ShowsHeaders ? Font.Height + 10 : 0;

		/// <summary>Area the pages take.</summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				var r = ClientRectangle;
				int header = HeaderHeight;
				bool bottom = TabOrientation == TabOrientation.BottomLeft || TabOrientation == TabOrientation.BottomRight;
				return new Rectangle(r.X, bottom ? r.Y : r.Y + header, r.Width, Math.Max(0, r.Height - header));
			}
		}

		/// <summary>Shows the selected page (with the shared controls moved onto it), hides the others.</summary>
		private void ShowSelectedPage()
		{
			var page = selectedTab?.TabPage;
			foreach (var tab in Tabs)
			{
				if (tab.TabPage != null && tab.TabPage != page)
					tab.TabPage.Visible = false;
			}
			if (page != null)
			{
				if (sharedControlsPage != null && selectedTab.UseSharedControls)
				{
					foreach (Control control in sharedControlsPage.Controls)
						sharedControls.Add(control);
					sharedControls.RemoveWhere(c => c.IsDisposed);
					foreach (var control in sharedControls.ToArray())
						page.Controls.Add(control);
				}
				page.Bounds = DisplayRectangle;
				page.Dock = DockStyle.None;
				page.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				page.Visible = true;
				page.BringToFront();
			}
			LayoutTabs();
		}

		internal void LayoutTabs()
		{
			if (updateCount > 0)
				return;
			headers.Clear();
			if (ShowsHeaders)
			{
				int x = SpaceBeforeTabs.Value;
				bool bottom = TabOrientation == TabOrientation.BottomLeft || TabOrientation == TabOrientation.BottomRight;
				int y = bottom ? ClientSize.Height - HeaderHeight : 0;
				foreach (var tab in Tabs.Where(t => t.Visible))
				{
					int width = tab.FixedWidth > 0 ? tab.FixedWidth : TabLayoutStyle == TabLayoutStyle.SingleRowFixed && TabSize.Width > 0 ? TabSize.Width : TextRenderer.MeasureText(tab.Text ?? string.Empty, Font).Width + 16;
					width = Math.Max(width, MinTabWidth);
					headers.Add(new KeyValuePair<UltraTab, Rectangle>(tab, new Rectangle(x, y, width, HeaderHeight)));
					x += width + Math.Max(InterTabSpacing.IsDefault ? 2 : InterTabSpacing.Value, 0);
				}
			}
			if (selectedTab?.TabPage != null)
				selectedTab.TabPage.Bounds = DisplayRectangle;
			Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutTabs();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			LayoutTabs();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var headerBack = TabHeaderAreaAppearance.BackColor;
			if (!headerBack.IsEmpty && headers.Count > 0)
				using (var brush = new SolidBrush(headerBack))
					e.Graphics.FillRectangle(brush, new Rectangle(0, headers[0].Value.Y, Width, HeaderHeight));
			foreach (var header in headers)
			{
				var tab = header.Key;
				var rect = header.Value;
				bool selected = tab == selectedTab;
				var appearance = selected ? SelectedTabAppearance : tab.Appearance;
				var back = !appearance.BackColor.IsEmpty ? appearance.BackColor : selected ? SystemColors.Window : SystemColors.Control;
				using (var brush = new SolidBrush(back))
					e.Graphics.FillRectangle(brush, rect);
				ControlPaint.DrawBorder(e.Graphics, rect, SystemColors.ControlDark, ButtonBorderStyle.Solid);
				var image = (selected ? SelectedTabAppearance.Image : null) as Image ?? tab.Appearance.Image as Image;
				var textRect = rect;
				if (image != null)
				{
					e.Graphics.DrawImage(image, new Rectangle(rect.X + 3, rect.Y + (rect.Height - ImageSize.Height) / 2, ImageSize.Width, ImageSize.Height));
					textRect = Rectangle.FromLTRB(rect.X + ImageSize.Width + 5, rect.Y, rect.Right, rect.Bottom);
				}
				var fore = !appearance.ForeColor.IsEmpty ? appearance.ForeColor : tab.Enabled ? ForeColor : SystemColors.GrayText;
				TextRenderer.DrawText(e.Graphics, tab.Text, selected ? new Font(Font, FontStyle.Bold) : Font, textRect, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			foreach (var header in headers)
			{
				if (header.Value.Contains(e.Location) && header.Key.Enabled)
				{
					SelectedTab = header.Key;
					if (e.Clicks == 2 && AllowTabClosing && header.Key.AllowClosing != DefaultableBoolean.False)
						CloseTab(header.Key);
					return;
				}
			}
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is UltraTabSharedControlsPage)
				e.Control.Visible = false;
			else if (e.Control is UltraTabPageControl && ((UltraTabPageControl)e.Control).Tab != selectedTab)
				e.Control.Visible = false;
		}

		/// <summary>Moves between tabs.</summary>
		public bool PerformAction(UltraTabControlAction action)
		{
			var visible = Tabs.Where(t => t.Visible && t.Enabled).ToList();
			if (visible.Count == 0)
				return false;
			int index = visible.IndexOf(selectedTab);
			UltraTab target = null;
			switch (action)
			{
				case UltraTabControlAction.FirstTab:
				case UltraTabControlAction.FirstTabItem: target = visible[0]; break;
				case UltraTabControlAction.LastTab:
				case UltraTabControlAction.LastTabItem: target = visible[visible.Count - 1]; break;
				case UltraTabControlAction.NextTab:
				case UltraTabControlAction.NextTabItem:
				case UltraTabControlAction.NextTabPreferVisible: target = index + 1 < visible.Count ? visible[index + 1] : null; break;
				case UltraTabControlAction.PrevTab:
				case UltraTabControlAction.PreviousTabItem:
				case UltraTabControlAction.PrevTabPreferVisible: target = index > 0 ? visible[index - 1] : null; break;
				case UltraTabControlAction.SelectActiveTab: target = activeTab; break;
			}
			if (target == null)
				return false;
			SelectedTab = target;
			return SelectedTab == target;
		}
	}
}
