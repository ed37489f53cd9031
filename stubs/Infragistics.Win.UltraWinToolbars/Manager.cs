// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinToolbars): the toolbars manager, its toolbars and dock areas, shown as WinForms tool strips and menus.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>Texts of the toolbars that an application may replace.</summary>
	public static class Resources
	{
		public static ResourceCustomizer Customizer { get; } = new ResourceCustomizer();
	}

	/// <summary>The element of a dock area.</summary>
	public class UltraToolbarsDockAreaUIElement : ControlUIElementBase
	{
		public UltraToolbarsDockAreaUIElement(UltraToolbarsDockArea dockArea) : base(dockArea, dockArea) { }
	}

	/// <summary>The element of a toolbar.</summary>
	public class ToolbarUIElement : UIElement
	{
		public ToolbarUIElement(UIElement parent, UltraToolbar toolbar) : base(parent) { Context = toolbar; }
		public UltraToolbar Toolbar => Context as UltraToolbar;
	}

	/// <summary>The element of a tool.</summary>
	public class ToolUIElement : UIElement
	{
		public ToolUIElement(UIElement parent, ToolBase tool) : base(parent) { Context = tool; }
		public ToolBase Tool => Context as ToolBase;
	}

	public class ButtonToolUIElement : ToolUIElement
	{
		public ButtonToolUIElement(UIElement parent, ToolBase tool) : base(parent, tool) { }
	}

	public class PopupToolUIElement : ToolUIElement
	{
		public PopupToolUIElement(UIElement parent, ToolBase tool) : base(parent, tool) { }
	}

	#region Event args
	public class ToolEventArgs : EventArgs
	{
		public ToolEventArgs(ToolBase tool) { Tool = tool; }
		public ToolBase Tool { get; }
	}

	public class ToolClickEventArgs : ToolEventArgs
	{
		public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem) : base(tool) { ListToolItem = listToolItem; }
		public ListToolItem ListToolItem { get; }
	}

	public class CancelableToolEventArgs : CancelEventArgs
	{
		public CancelableToolEventArgs(ToolBase tool) { Tool = tool; }
		public ToolBase Tool { get; }
	}

	public class BeforeToolDropdownEventArgs : CancelableToolEventArgs
	{
		public BeforeToolDropdownEventArgs(ToolBase tool, bool showingFromKeyboard) : base(tool) { ShowingFromKeyboard = showingFromKeyboard; }
		public bool ShowingFromKeyboard { get; }
	}

	public class ToolDropdownEventArgs : ToolEventArgs
	{
		public ToolDropdownEventArgs(ToolBase tool, bool showingFromKeyboard) : base(tool) { ShowingFromKeyboard = showingFromKeyboard; }
		public bool ShowingFromKeyboard { get; }
	}

	public class BeforeToolEnterEditModeEventArgs : CancelableToolEventArgs
	{
		public BeforeToolEnterEditModeEventArgs(ToolBase tool) : base(tool) { }
	}

	public class AfterToolEnterEditModeEventArgs : ToolEventArgs
	{
		public AfterToolEnterEditModeEventArgs(ToolBase tool) : base(tool) { }
	}

	public class AfterToolExitEditModeEventArgs : ToolEventArgs
	{
		public AfterToolExitEditModeEventArgs(ToolBase tool) : base(tool) { }
	}

	public class ToolKeyEventArgs : KeyEventArgs
	{
		public ToolKeyEventArgs(ToolBase tool, Keys keyData) : base(keyData) { Tool = tool; }
		public ToolBase Tool { get; }
	}

	public class ToolKeyPressEventArgs : KeyPressEventArgs
	{
		public ToolKeyPressEventArgs(ToolBase tool, char keyChar) : base(keyChar) { Tool = tool; }
		public ToolBase Tool { get; }
	}

	public class BeforeShortcutKeyProcessedEventArgs : CancelableToolEventArgs
	{
		public BeforeShortcutKeyProcessedEventArgs(ToolBase tool, Shortcut shortcut) : base(tool) { Shortcut = shortcut; }
		public Shortcut Shortcut { get; }
	}

	public delegate void ToolEventHandler(object sender, ToolEventArgs e);
	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
	public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);
	public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);
	public delegate void BeforeToolEnterEditModeEventHandler(object sender, BeforeToolEnterEditModeEventArgs e);
	public delegate void AfterToolEnterEditModeEventHandler(object sender, AfterToolEnterEditModeEventArgs e);
	public delegate void AfterToolExitEditModeEventHandler(object sender, AfterToolExitEditModeEventArgs e);
	public delegate void ToolKeyEventHandler(object sender, ToolKeyEventArgs e);
	public delegate void ToolKeyPressEventHandler(object sender, ToolKeyPressEventArgs e);
	public delegate void BeforeShortcutKeyProcessedEventHandler(object sender, BeforeShortcutKeyProcessedEventArgs e);
	#endregion

	/// <summary>Switches the manager's events on or off, all at once or one by one.</summary>
	public class ToolbarsEventManager
	{
		private readonly HashSet<ToolbarEventIds> disabled = new HashSet<ToolbarEventIds>();

		public bool AllEventsEnabled { get; set; } = true;

		public bool IsEnabled(ToolbarEventIds eventId) => AllEventsEnabled && !disabled.Contains(eventId);

		public void SetEnabled(ToolbarEventIds eventId, bool enabled)
		{
			if (enabled)
				disabled.Remove(eventId);
			else
				disabled.Add(eventId);
		}
	}

	/// <summary>Look and behaviour settings of toolbars.</summary>
	public class ToolbarSettings
	{
		/// <summary>
		/// These appearances, paddings, border style and Allow settings are only stored: nothing in
		/// this manager reads them, so they change neither the look nor what users may do. In
		/// Infragistics they style the toolbars and decide whether users may customize, hide, float
		/// or dock them at each side.
		/// </summary>
		public Appearance Appearance { get; set; } = new Appearance();
		public Appearance ToolAppearance { get; set; } = new Appearance();
		public Appearance HotTrackAppearance { get; set; } = new Appearance();
		public Appearance PressedAppearance { get; set; } = new Appearance();
		public Appearance DockedAppearance { get; set; } = new Appearance();
		public ToolDisplayStyle ToolDisplayStyle { get; set; }
		public int PaddingTop { get; set; }
		public int PaddingBottom { get; set; }
		public int PaddingLeft { get; set; }
		public int PaddingRight { get; set; }
		public UIElementBorderStyle BorderStyleDocked { get; set; }
		public DefaultableBoolean AllowCustomize { get; set; }
		public DefaultableBoolean FillEntireRow { get; set; }
		public DefaultableBoolean AllowHiding { get; set; }
		public DefaultableBoolean AllowFloating { get; set; }
		public DefaultableBoolean AllowDockTop { get; set; }
		public DefaultableBoolean AllowDockBottom { get; set; }
		public DefaultableBoolean AllowDockLeft { get; set; }
		public DefaultableBoolean AllowDockRight { get; set; }
		public DefaultableBoolean ShowToolTips { get; set; }
	}

	public class MenuSettings : ToolbarSettings
	{
		public Appearance IconAreaAppearance { get; set; } = new Appearance();
	}

	/// <summary>A toolbar: its tools docked at one side of the container (or the main menu bar).</summary>
	public class UltraToolbar : KeyedSubObjectBase
	{
		private bool visible = true;
		private DockedPosition dockedPosition;

		public UltraToolbar(string key)
		{
			Key = key;
			Tools = new ToolsCollection(this);
		}

		public UltraToolbarsManager ToolbarsManager { get; internal set; }

		public ToolsCollection Tools { get; }

		public ToolsCollection NonInheritedTools => Tools;

		public string Text { get; set; }

		public DockedPosition DockedPosition
		{
			get { return dockedPosition; }
			set { dockedPosition = value; ToolbarsManager?.OnToolsChanged(); }
		}

		public int DockedRow { get; set; }
		public int DockedColumn { get; set; }
		/// <summary>
		/// FloatingLocation and FloatingSize are only stored. A toolbar is shown only by a dock
		/// area at its docked side, so no floating window is ever made for it, unlike Infragistics,
		/// which shows floating toolbars in their own windows.
		/// </summary>
		public Point FloatingLocation { get; set; }
		public Size FloatingSize { get; set; }
		public bool IsMainMenuBar { get; set; }
		public bool ShowInToolbarList { get; set; } = true;

		internal ToolStrip Strip { get; set; }

		/// <summary>Height the toolbar takes where it is docked.</summary>
		public int Height => Strip != null && !Strip.IsDisposed ? Strip.Height : 0;
		public ToolbarSettings Settings { get; } = new ToolbarSettings();

		public bool Visible
		{
			get { return visible; }
			set { if (visible != value) { visible = value; ToolbarsManager?.OnToolsChanged(); } }
		}

		public int Index => ToolbarsManager == null ? -1 : ToolbarsManager.Toolbars.IndexOf(this);

		public void ResetText() => Text = null;
	}

	public class UltraToolbarsCollection : KeyedSubObjectsCollectionBase<UltraToolbar>
	{
		private readonly UltraToolbarsManager manager;

		internal UltraToolbarsCollection(UltraToolbarsManager manager) { this.manager = manager; }

		protected override void OnAdding(UltraToolbar item) => item.ToolbarsManager = manager;

		public override int Add(UltraToolbar item)
		{
			int index = base.Add(item);
			manager.OnToolsChanged();
			return index;
		}

		public UltraToolbar AddToolbar(string key)
		{
			var toolbar = new UltraToolbar(key);
			Add(toolbar);
			return toolbar;
		}

		public void AddRange(UltraToolbar[] toolbars) => base.AddRange(toolbars);
	}

	/// <summary>Holds the tools and toolbars of a form, shows them in its dock areas as tool strips and menus, and raises ToolClick when one is used.</summary>
	[ProvideProperty("ContextMenuUltra", typeof(Control))]
	public class UltraToolbarsManager : Component, ISupportInitialize, IExtenderProvider, IProvideDrawFilter
	{
		private readonly Dictionary<Control, string> contextMenus = new Dictionary<Control, string>();
		private readonly List<KeyValuePair<SharedProps, EventHandler>> itemBindings = new List<KeyValuePair<SharedProps, EventHandler>>();
		private readonly List<ToolStripDropDown> openMenus = new List<ToolStripDropDown>();
		private Control dockWithinContainer;
		private int updateCount;
		private bool initializing;
		private bool enabled = true;

		public UltraToolbarsManager()
		{
			Tools = new RootToolsCollection(this);
			Toolbars = new UltraToolbarsCollection(this);
			OptionSets = new OptionSetCollection(this);
		}

		public UltraToolbarsManager(IContainer container) : this()
		{
			container?.Add(this);
		}

		#region Properties
		public RootToolsCollection Tools { get; }
		public UltraToolbarsCollection Toolbars { get; }
		public OptionSetCollection OptionSets { get; }
		public ToolbarsEventManager EventManager { get; } = new ToolbarsEventManager();
		public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
		public MenuSettings MenuSettings { get; } = new MenuSettings();
		public Appearance Appearance { get; set; } = new Appearance();
		/// <summary>
		/// Style is only stored and changes nothing that is shown here. In Infragistics it selects
		/// the visual style in which the toolbars and menus are drawn.
		/// </summary>
		public ToolbarStyle Style { get; set; }
		public int DesignerFlags { get; set; }
		public int ShowFullMenusDelay { get; set; }
		public Type DockWithinContainerBaseType { get; set; }
		/// <summary>
		/// UseLargeImagesOnMenu is never read: Apply asks for large images only for tools on
		/// toolbars. Infragistics uses large images on menus when this is set.
		/// </summary>
		public bool UseLargeImagesOnToolbar { get; set; }
		public bool UseLargeImagesOnMenu { get; set; }
		public Size ImageSizeLarge { get; set; } = new Size(32, 32);
		public Size ImageSizeSmall { get; set; } = new Size(16, 16);
		public bool ShowFontNamesInFont { get; set; }
		/// <summary>
		/// ShowToolTips and ShowShortcutsInToolTips are not consulted: Apply always sets each
		/// item's ToolTipText, and shortcuts never appear in tips. In Infragistics, ShowToolTips
		/// set to false suppresses tool tips, and ShowShortcutsInToolTips adds the shortcut to
		/// them.
		/// </summary>
		public bool ShowToolTips { get; set; } = true;
		public bool ShowShortcutsInToolTips { get; set; }
		public DefaultableBoolean ShowMenuShadows { get; set; }
		/// <summary>
		/// ShowFullMenusDelay, ShowMenuShadows and MenuAnimationStyle are only stored: menus here
		/// are plain WinForms drop-downs that open without any chosen animation or shadow setting.
		/// In Infragistics they control when a personalized menu expands to show all its tools,
		/// whether menus cast shadows, and how menus animate as they open.
		/// </summary>
		public bool AlwaysShowMenusExpanded { get; set; } = true;
		public MenuAnimationStyle MenuAnimationStyle { get; set; }
		/// <summary>
		/// DrawFilter and CreationFilter are only stored and never called, because tools are shown
		/// as WinForms tool strip items rather than UI elements. In Infragistics, the draw filter
		/// is asked which drawing phases to take over for each element, and the creation filter is
		/// called before and after an element's child elements are created.
		/// </summary>
		public IUIElementDrawFilter DrawFilter { get; set; }
		public IUIElementCreationFilter CreationFilter { get; set; }
		public IRibbonCustomizationProvider RibbonCustomizationProvider { get; set; }
		public bool IsUpdating => updateCount > 0;
		public object Tag { get; set; }

		/// <summary>False disables every tool of the manager.</summary>
		public bool Enabled
		{
			get { return enabled; }
			set { if (enabled != value) { enabled = value; RefreshUI(); } }
		}

		/// <summary>The form or control whose dock areas show the toolbars; on a form its keys go through the tools' shortcuts.</summary>
		public Control DockWithinContainer
		{
			get { return dockWithinContainer; }
			set
			{
				if (dockWithinContainer is Form)
					((Form)dockWithinContainer).KeyDown -= Container_KeyDown;
				dockWithinContainer = value;
				if (value is Form)
				{
					((Form)value).KeyPreview = true;
					((Form)value).KeyDown += Container_KeyDown;
				}
			}
		}
		#endregion

		#region Events
		public event ToolClickEventHandler ToolClick;
		public event ToolEventHandler ToolValueChanged;
		public event BeforeToolDropdownEventHandler BeforeToolDropdown;
		public event ToolDropdownEventHandler AfterToolCloseup;
		public event BeforeToolEnterEditModeEventHandler BeforeToolEnterEditMode;
		public event AfterToolEnterEditModeEventHandler AfterToolEnterEditMode;
		public event AfterToolExitEditModeEventHandler AfterToolExitEditMode;
		public event ToolKeyEventHandler ToolKeyDown;
		public event ToolKeyEventHandler ToolKeyUp;
		public event ToolKeyPressEventHandler ToolKeyPress;
		public event BeforeShortcutKeyProcessedEventHandler BeforeShortcutKeyProcessed;

		protected virtual void OnToolClick(ToolClickEventArgs e) => ToolClick?.Invoke(this, e);
		protected virtual void OnToolValueChanged(ToolEventArgs e) => ToolValueChanged?.Invoke(this, e);
		protected virtual void OnBeforeToolDropdown(BeforeToolDropdownEventArgs e) => BeforeToolDropdown?.Invoke(this, e);
		protected virtual void OnAfterToolCloseup(ToolDropdownEventArgs e) => AfterToolCloseup?.Invoke(this, e);
		protected virtual void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e) => BeforeShortcutKeyProcessed?.Invoke(this, e);
		protected virtual void OnToolKeyDown(ToolKeyEventArgs e) => ToolKeyDown?.Invoke(this, e);
		protected virtual void OnToolKeyUp(ToolKeyEventArgs e) => ToolKeyUp?.Invoke(this, e);
		protected virtual void OnToolKeyPress(ToolKeyPressEventArgs e) => ToolKeyPress?.Invoke(this, e);
		protected virtual void OnAfterToolEnterEditMode(AfterToolEnterEditModeEventArgs e) => AfterToolEnterEditMode?.Invoke(this, e);
		protected virtual void OnAfterToolExitEditMode(AfterToolExitEditModeEventArgs e) => AfterToolExitEditMode?.Invoke(this, e);

		internal void RaiseToolClick(ToolBase tool)
		{
			if (EventManager.IsEnabled(ToolbarEventIds.ToolClick))
				OnToolClick(new ToolClickEventArgs(tool, (tool as ListTool)?.SelectedItem));
		}

		internal void RaiseToolValueChanged(ToolBase tool)
		{
			if (EventManager.IsEnabled(ToolbarEventIds.ToolValueChanged))
				OnToolValueChanged(new ToolEventArgs(tool));
		}

		private bool RaiseBeforeDropdown(ToolBase tool)
		{
			if (!EventManager.IsEnabled(ToolbarEventIds.BeforeToolDropdown))
				return true;
			// ShowingFromKeyboard is always false in this stub, even when a menu is opened with
			// the keyboard. Infragistics sets it when the dropdown is shown from the keyboard.
			var e = new BeforeToolDropdownEventArgs(tool, false);
			OnBeforeToolDropdown(e);
			return !e.Cancel;
		}
		#endregion

		#region Update and init
		public void BeginUpdate() => updateCount++;

		public void EndUpdate() => EndUpdate(true);

		/// <summary>Ends one BeginUpdate; the toolbars are redrawn when the last one ends and <paramref name="refreshUI"/> is set.</summary>
		public void EndUpdate(bool refreshUI)
		{
			if (updateCount > 0 && --updateCount == 0 && refreshUI)
				RefreshUI();
		}

		public void BeginInit() => initializing = true;

		public void EndInit()
		{
			initializing = false;
			RefreshUI();
		}

		internal void OnToolsChanged()
		{
			if (!initializing && updateCount == 0)
				RefreshUI();
		}

		internal event EventHandler LayoutChanged;

		/// <summary>Rebuilds the tool strips of all dock areas.</summary>
		public void RefreshUI()
		{
			if (initializing || updateCount > 0)
				return;
			foreach (var binding in itemBindings)
				binding.Key.Changed -= binding.Value;
			itemBindings.Clear();
			LayoutChanged?.Invoke(this, EventArgs.Empty);
		}
		#endregion

		#region Context menus
		public bool CanExtend(object extendee) => extendee is Control;

		public string GetContextMenuUltra(Control control)
		{
			string key;
			return contextMenus.TryGetValue(control, out key) ? key : null;
		}

		/// <summary>Gives the control a context menu built from the popup menu tool with this key when it opens.</summary>
		public void SetContextMenuUltra(Control control, string popupMenuToolKey)
		{
			if (control == null)
				return;
			if (string.IsNullOrEmpty(popupMenuToolKey))
			{
				contextMenus.Remove(control);
				control.ContextMenuStrip = null;
				return;
			}
			contextMenus[control] = popupMenuToolKey;
			var strip = new ContextMenuStrip();
			strip.Opening += (s, e) =>
			{
				var popup = Tools.Exists(popupMenuToolKey) ? Tools[popupMenuToolKey] as PopupMenuTool : null;
				if (popup == null || !RaiseBeforeDropdown(popup))
				{
					e.Cancel = true;
					return;
				}
				FillItems(strip.Items, popup.Tools, true);
				e.Cancel = strip.Items.Count == 0;
			};
			control.ContextMenuStrip = strip;
		}

		public void ShowPopup(string popupMenuToolKey) => ShowPopup(popupMenuToolKey, null);

		public void ShowPopup(string popupMenuToolKey, Control owner)
		{
			(Tools[popupMenuToolKey] as PopupMenuTool)?.ShowPopup(Control.MousePosition, owner);
		}

		public void ShowPopup(string popupMenuToolKey, Point screenPoint)
		{
			(Tools[popupMenuToolKey] as PopupMenuTool)?.ShowPopup(screenPoint, null);
		}

		public void ShowPopup(string popupMenuToolKey, Control owner, Point screenPoint)
		{
			(Tools[popupMenuToolKey] as PopupMenuTool)?.ShowPopup(screenPoint, owner);
		}

		internal ContextMenuStrip BuildContextMenu(PopupMenuTool popup)
		{
			var strip = new ContextMenuStrip();
			if (RaiseBeforeDropdown(popup))
				FillItems(strip.Items, popup.Tools, true);
			openMenus.Add(strip);
			strip.Closed += (s, e) => { openMenus.Remove(strip); BeginInvokeDispose(strip); };
			return strip;
		}

		private static void BeginInvokeDispose(ToolStripDropDown strip)
		{
			var timer = new Timer { Interval = 1 };
			timer.Tick += (s, e) => { timer.Dispose(); strip.Dispose(); };
			timer.Start();
		}

		internal void CloseOpenMenus()
		{
			foreach (var menu in openMenus.ToArray())
				menu.Close();
		}
		#endregion

		#region Shortcuts
		private void Container_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Handled || !enabled)
				return;
			e.Handled = ProcessShortcut(e.KeyData);
		}

		/// <summary>Clicks the enabled, visible root tool whose shortcut is these keys.</summary>
		public bool ProcessShortcut(Keys keyData)
		{
			var shortcut = (Shortcut)(int)keyData;
			foreach (var tool in Tools.ToArray())
			{
				if (tool.SharedProps.Shortcut != shortcut || shortcut == Shortcut.None || !tool.SharedProps.Enabled || !tool.SharedProps.Visible)
					continue;
				if (EventManager.IsEnabled(ToolbarEventIds.BeforeShortcutKeyProcessed))
				{
					var args = new BeforeShortcutKeyProcessedEventArgs(tool, shortcut);
					OnBeforeShortcutKeyProcessed(args);
					if (args.Cancel)
						return false;
				}
				tool.PerformClick();
				return true;
			}
			return false;
		}
		#endregion

		#region Building tool strip items
		internal void FillItems(ToolStripItemCollection items, IEnumerable<ToolBase> tools, bool inMenu)
		{
			foreach (var item in items.OfType<ToolStripItem>().ToArray())
			{
				if (item is ToolStripControlHost)
					((ToolStripControlHost)item).Control.Parent = null;
			}
			items.Clear();
			foreach (var tool in tools)
			{
				if (tool is ListTool && inMenu)
				{
					var list = (ListTool)tool;
					if (!list.SharedProps.Visible)
						continue;
					if (list.InstanceProps.IsFirstInGroup && items.Count > 0)
						items.Add(new ToolStripSeparator());
					var all = list.ListToolItems.ToArray();
					int shown = list.MaxItemsToDisplay > 0 ? Math.Min(list.MaxItemsToDisplay, all.Length) : all.Length;
					foreach (var listItem in all.Take(shown))
					{
						var captured = listItem;
						if (listItem.IsFirstInGroup && items.Count > 0)
							items.Add(new ToolStripSeparator());
						var menuItem = new ToolStripMenuItem(listItem.Text ?? listItem.Key) { Checked = listItem.Checked || (list.DisplayCheckmarks && list.SelectedItem == listItem), Enabled = listItem.Enabled && list.EnabledResolved };
						menuItem.Image = listItem.Appearance.Image as Image;
						menuItem.Click += (s, e) => list.ClickItem(captured);
						items.Add(menuItem);
					}
					if (shown < all.Length)
					{
						var more = new ToolStripMenuItem(list.MoreItemsText ?? "More...");
						more.Click += (s, e) => ShowMoreItems(list);
						items.Add(more);
					}
					continue;
				}
				var built = BuildItem(tool, inMenu);
				if (built == null)
					continue;
				if (tool.InstanceProps.IsFirstInGroup && items.Count > 0)
					items.Add(new ToolStripSeparator { Visible = built.Visible });
				items.Add(built);
			}
		}

		/// <summary>A drop-down that hosts the tool's control while it is open (BeforeToolDropdown may keep it closed).</summary>
		private ToolStripDropDown CreateControlDropDown(PopupControlContainerTool popup)
		{
			var dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
			dropDown.Opening += (s, e) =>
			{
				var control = popup.Control;
				if (control == null || control.IsDisposed || !RaiseBeforeDropdown(popup))
				{
					e.Cancel = true;
					return;
				}
				dropDown.Items.Clear();
				dropDown.Items.Add(new ToolStripControlHost(control) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = control.Size });
				popup.ShownDropDown = dropDown;
			};
			dropDown.Closed += (s, e) =>
			{
				foreach (var host in dropDown.Items.OfType<ToolStripControlHost>().ToArray())
				{
					dropDown.Items.Remove(host);
					host.Control.Parent = null;
				}
				if (EventManager.IsEnabled(ToolbarEventIds.AfterToolCloseup))
					OnAfterToolCloseup(new ToolDropdownEventArgs(popup, false));
			};
			return dropDown;
		}

		internal void ShowControlPopup(PopupControlContainerTool popup, Point screenPoint)
		{
			CreateControlDropDown(popup).Show(screenPoint);
		}

		/// <summary>Lists all items of a list tool in a dialog (titled by the customizable MoreItemsDlgTitle string); the chosen one is clicked.</summary>
		private void ShowMoreItems(ListTool list)
		{
			using (var form = new Form { Text = Resources.Customizer.GetCustomizedString("MoreItemsDlgTitle") ?? list.CaptionResolved, StartPosition = FormStartPosition.CenterParent, Size = new Size(360, 420), MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
			using (var box = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false })
			using (var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK })
			{
				foreach (var listItem in list.ListToolItems)
					box.Items.Add(listItem.Text ?? listItem.Key);
				box.DoubleClick += (s, e) => { if (box.SelectedIndex >= 0) form.DialogResult = DialogResult.OK; };
				form.Controls.Add(box);
				form.Controls.Add(ok);
				form.AcceptButton = ok;
				if (form.ShowDialog(dockWithinContainer) == DialogResult.OK && box.SelectedIndex >= 0)
					list.ClickItem(list.ListToolItems[box.SelectedIndex]);
			}
		}

		internal ToolStripItem BuildItem(ToolBase tool, bool inMenu)
		{
			ToolStripItem item;
			if (tool is PopupMenuTool)
			{
				var popup = (PopupMenuTool)tool;
				ToolStripDropDownItem dropDownItem = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
				dropDownItem.DropDownItems.Add(new ToolStripMenuItem());
				dropDownItem.DropDownOpening += (s, e) =>
				{
					if (RaiseBeforeDropdown(popup))
						FillItems(dropDownItem.DropDownItems, popup.Tools, true);
					else
						dropDownItem.DropDownItems.Clear();
					popup.IsOpen = true;
				};
				dropDownItem.DropDownClosed += (s, e) =>
				{
					popup.IsOpen = false;
					if (EventManager.IsEnabled(ToolbarEventIds.AfterToolCloseup))
						OnAfterToolCloseup(new ToolDropdownEventArgs(popup, false));
				};
				popup.ShownItem = dropDownItem;
				item = dropDownItem;
			}
			else if (tool is PopupControlContainerTool)
			{
				var popup = (PopupControlContainerTool)tool;
				ToolStripDropDownItem dropDownItem = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
				dropDownItem.DropDown = CreateControlDropDown(popup);
				item = dropDownItem;
			}
			else if (tool is ComboBoxTool)
			{
				var combo = (ComboBoxTool)tool;
				var box = new ToolStripComboBox { DropDownStyle = combo.DropDownStyle == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown };
				foreach (var v in combo.ValueList.ValueListItems)
					box.Items.Add(v.DisplayText);
				if (combo.SelectedIndex >= 0 && combo.SelectedIndex < box.Items.Count)
					box.SelectedIndex = combo.SelectedIndex;
				else
					box.Text = combo.Text;
				box.SelectedIndexChanged += (s, e) => { if (box.SelectedIndex != combo.SelectedIndex) combo.SelectedIndex = box.SelectedIndex; };
				box.TextUpdate += (s, e) => combo.Text = box.Text;
				combo.EditControl = box.ComboBox;
				HookEditKeys(box.Control, combo);
				if (combo.SharedProps.Width > 0)
					box.Width = combo.SharedProps.Width;
				item = box;
			}
			else if (tool is TextBoxTool)
			{
				var textTool = (TextBoxTool)tool;
				var box = new ToolStripTextBox { Text = textTool.Text };
				box.TextChanged += (s, e) => { if (box.Text != textTool.Text) textTool.Text = box.Text; };
				textTool.EditControl = box.TextBox;
				HookEditKeys(box.Control, textTool);
				if (textTool.SharedProps.Width > 0)
					box.Width = textTool.SharedProps.Width;
				item = box;
			}
			else if (tool is LabelTool)
			{
				item = new ToolStripLabel();
			}
			else if (tool is ProgressBarTool)
			{
				var progress = (ProgressBarTool)tool;
				item = new ToolStripProgressBar { Minimum = progress.Minimum, Maximum = progress.Maximum, Value = progress.Value };
			}
			else if (tool is ControlContainerTool)
			{
				var control = ((ControlContainerTool)tool).ContainedControl;
				if (control == null || control.IsDisposed)
					return null;
				item = new ToolStripControlHost(control);
			}
			else if (tool is ListTool)
			{
				var list = (ListTool)tool;
				var button = new ToolStripDropDownButton();
				button.DropDownItems.Add(new ToolStripMenuItem());
				button.DropDownOpening += (s, e) => FillItems(button.DropDownItems, new ToolBase[] { list }, true);
				item = button;
			}
			else
			{
				item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
				item.Click += (s, e) => tool.PerformClick();
			}
			item.Tag = tool;
			tool.ShownItem = item;
			item.MouseEnter += (s, e) => tool.RaiseAfterToolActivate();
			Apply(tool, item, inMenu);
			var shared = tool.SharedProps;
			EventHandler handler = (s, e) => Apply(tool, item, inMenu);
			shared.Changed += handler;
			itemBindings.Add(new KeyValuePair<SharedProps, EventHandler>(shared, handler));
			return item;
		}

		private void HookEditKeys(Control box, ToolBase tool)
		{
			box.GotFocus += (s, e) =>
			{
				if (EventManager.IsEnabled(ToolbarEventIds.BeforeToolEnterEditMode))
				{
					var before = new BeforeToolEnterEditModeEventArgs(tool);
					BeforeToolEnterEditMode?.Invoke(this, before);
					if (before.Cancel)
					{
						box.Parent?.SelectNextControl(box, true, true, true, true);
						return;
					}
				}
				tool.IsActiveTool = true;
				if (EventManager.IsEnabled(ToolbarEventIds.AfterToolEnterEditMode))
					OnAfterToolEnterEditMode(new AfterToolEnterEditModeEventArgs(tool));
			};
			box.LostFocus += (s, e) =>
			{
				tool.IsActiveTool = false;
				if (EventManager.IsEnabled(ToolbarEventIds.AfterToolExitEditMode))
					OnAfterToolExitEditMode(new AfterToolExitEditModeEventArgs(tool));
			};
			box.KeyDown += (s, e) =>
			{
				if (!EventManager.IsEnabled(ToolbarEventIds.ToolKeyDown))
					return;
				var args = new ToolKeyEventArgs(tool, e.KeyData);
				OnToolKeyDown(args);
				e.Handled = args.Handled;
			};
			box.KeyUp += (s, e) =>
			{
				if (!EventManager.IsEnabled(ToolbarEventIds.ToolKeyUp))
					return;
				var args = new ToolKeyEventArgs(tool, e.KeyData);
				OnToolKeyUp(args);
				e.Handled = args.Handled;
			};
			box.KeyPress += (s, e) =>
			{
				if (!EventManager.IsEnabled(ToolbarEventIds.ToolKeyPress))
					return;
				var args = new ToolKeyPressEventArgs(tool, e.KeyChar);
				OnToolKeyPress(args);
				e.Handled = args.Handled;
			};
		}

		private void Apply(ToolBase tool, ToolStripItem item, bool inMenu)
		{
			var shared = tool.SharedProps;
			var style = tool.InstanceProps.DisplayStyle != ToolDisplayStyle.Default ? tool.InstanceProps.DisplayStyle : shared.DisplayStyle;
			var image = tool.ImageResolved(!inMenu && UseLargeImagesOnToolbar);
			string caption = (tool.InstanceProps.Caption ?? shared.Caption ?? string.Empty);
			if (!(item is ToolStripComboBox || item is ToolStripTextBox || item is ToolStripControlHost || item is ToolStripProgressBar))
				item.Text = caption;
			item.Image = image;
			item.Enabled = shared.Enabled && enabled;
			item.Visible = shared.Visible && tool.InstanceProps.Visible != DefaultableBoolean.False;
			item.ToolTipText = shared.ToolTipText ?? (inMenu ? null : caption.Replace("&", string.Empty));
			if (!inMenu)
			{
				bool textOnly = style == ToolDisplayStyle.TextOnlyAlways || (image == null);
				bool imageOnly = image != null && (style == ToolDisplayStyle.ImageOnlyOnToolbars || style == ToolDisplayStyle.ImageOnly || style == ToolDisplayStyle.Default || style == ToolDisplayStyle.DefaultForToolType) && !(tool is LabelTool);
				item.DisplayStyle = textOnly ? ToolStripItemDisplayStyle.Text : imageOnly ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
			}
			var state = tool as StateButtonTool;
			if (state != null)
			{
				if (item is ToolStripMenuItem)
				{
					((ToolStripMenuItem)item).Checked = state.Checked;
					if (state.MenuDisplayStyle == StateButtonMenuDisplayStyle.DisplayCheckmark)
						item.Image = null;
				}
				else if (item is ToolStripButton)
					((ToolStripButton)item).Checked = state.Checked;
			}
			if (item is ToolStripMenuItem && shared.Shortcut != Shortcut.None)
				((ToolStripMenuItem)item).ShortcutKeyDisplayString = TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)(int)shared.Shortcut);
			if (item is ToolStripProgressBar && tool is ProgressBarTool)
				((ToolStripProgressBar)item).Value = ((ProgressBarTool)tool).Value;
			if (item is ToolStripTextBox && tool is TextBoxTool && item.Text != ((TextBoxTool)tool).Text)
				item.Text = ((TextBoxTool)tool).Text;
		}
		#endregion

		/// <summary>Height of the dock area at a side.</summary>
		public int GetDockHeight(DockedPosition position)
		{
			var area = dockWithinContainer?.Controls.OfType<UltraToolbarsDockArea>().FirstOrDefault(a => a.DockedPosition == position);
			return area?.Height ?? 0;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DockWithinContainer = null;
				foreach (var binding in itemBindings)
					binding.Key.Changed -= binding.Value;
				itemBindings.Clear();
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>Area at one side of the container that shows the manager's toolbars docked there.</summary>
	public class UltraToolbarsDockArea : Control
	{
		private UltraToolbarsManager manager;
		private DockedPosition dockedPosition;

		public UltraToolbarsDockArea() { }

		public UltraToolbarsDockArea(UltraToolbarsManager manager, DockedPosition position)
		{
			DockedPosition = position;
			ToolbarsManager = manager;
		}

		public DockedPosition DockedPosition
		{
			get { return dockedPosition; }
			set
			{
				dockedPosition = value;
				switch (value)
				{
					case DockedPosition.Top: Dock = DockStyle.Top; break;
					case DockedPosition.Bottom: Dock = DockStyle.Bottom; break;
					case DockedPosition.Left: Dock = DockStyle.Left; break;
					case DockedPosition.Right: Dock = DockStyle.Right; break;
				}
				Rebuild();
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return manager; }
			set
			{
				if (manager != null)
					manager.LayoutChanged -= Manager_LayoutChanged;
				manager = value;
				if (manager != null)
					manager.LayoutChanged += Manager_LayoutChanged;
				Rebuild();
			}
		}

		private void Manager_LayoutChanged(object sender, EventArgs e) => Rebuild();

		/// <summary>One tool strip per visible toolbar docked at this side (a menu strip for the main menu bar), in row order.</summary>
		private void Rebuild()
		{
			if (manager == null || IsDisposed)
				return;
			SuspendLayout();
			foreach (Control old in Controls.Cast<Control>().ToArray())
			{
				Controls.Remove(old);
				var strip = old as ToolStrip;
				if (strip != null)
				{
					foreach (var host in strip.Items.OfType<ToolStripControlHost>().ToArray())
						host.Control.Parent = null;
				}
				old.Dispose();
			}
			bool vertical = dockedPosition == DockedPosition.Left || dockedPosition == DockedPosition.Right;
			var toolbars = manager.Toolbars.Where(t => t.DockedPosition == dockedPosition && t.Visible).OrderByDescending(t => t.DockedRow).ThenByDescending(t => t.DockedColumn).ToList();
			int extent = 0;
			foreach (var toolbar in toolbars)
			{
				ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
				strip.GripStyle = ToolStripGripStyle.Hidden;
				strip.Dock = vertical ? DockStyle.Left : DockStyle.Top;
				if (vertical)
					strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
				strip.Text = toolbar.Text;
				strip.Tag = toolbar;
				toolbar.Strip = strip;
				manager.FillItems(strip.Items, toolbar.Tools, toolbar.IsMainMenuBar);
				Controls.Add(strip);
				extent += vertical ? strip.PreferredSize.Width : strip.PreferredSize.Height;
			}
			if (vertical)
				Width = extent;
			else
				Height = extent;
			ResumeLayout(true);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && manager != null)
				manager.LayoutChanged -= Manager_LayoutChanged;
			base.Dispose(disposing);
		}
	}
}
