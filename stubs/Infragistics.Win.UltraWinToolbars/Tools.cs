// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinToolbars): tools and their shared and instance properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum ToolDisplayStyle { Default = 0, Standard, DefaultForToolType, ImageOnlyOnToolbars, TextOnlyAlways, TextOnlyInMenus, ImageAndText, ImageOnly, ImageOnlyOnLarge }
	public enum StateButtonMenuDisplayStyle { Default = 0, DisplayCheckmark, DisplayToolImage, AlwaysShowText, Text }
	public enum DropDownArrowStyle { Default = 0, None, Standard, Segmented, SegmentedStateButton }
	public enum RibbonToolSize { Default = 0, ImageOnly, Normal, Large }
	public enum DockedPosition { Top = 0, Bottom, Left, Right, Floating }
	public enum ToolbarStyle { Default = 0, Office2000, OfficeXP, Office2003, VisualStudio2005, Office2007, Office2010, Office2013, Windows8, Office2016 }
	public enum AllowDuplicates { Default = 0, True, False }
	public enum FileMenuStyle { Default = 0, None, ApplicationMenu, ApplicationMenu2010 }
	public enum RibbonCustomizationType { RibbonGroupCustomizeDialog = 0, QuickAccessToolbarCustomizeDialog }
	[Flags]
	public enum RuntimeCustomizationOptions { None = 0, All = -1 }
	public enum ToolbarEventIds { ToolClick, BeforeToolDropdown, AfterToolCloseup, ToolValueChanged, ToolKeyDown, ToolKeyUp, ToolKeyPress, BeforeShortcutKeyProcessed, AfterToolEnterEditMode, AfterToolExitEditMode, BeforeToolEnterEditMode }

	/// <summary>The large or small images of a tool.</summary>
	public class ToolAppearances
	{
		private Appearance appearance;

		public Appearance Appearance
		{
			get { return appearance ?? (appearance = new Appearance()); }
			set { appearance = value; }
		}

		public Appearance AppearanceOnToolbar { get; set; } = new Appearance();
		public Appearance HotTrackAppearanceOnToolbar { get; set; } = new Appearance();

		public void ResetAppearanceOnToolbar() => AppearanceOnToolbar = new Appearance();

		public void ResetHotTrackAppearanceOnToolbar() => HotTrackAppearanceOnToolbar = new Appearance();
		public Appearance HotTrackAppearance { get; set; } = new Appearance();
		public Appearance PressedAppearance { get; set; } = new Appearance();

		internal Image Image => appearance?.Image as Image;
	}

	/// <summary>Caption, images and display style, common to shared and instance properties.</summary>
	public abstract class ToolPropsBase
	{
		private string caption;

		internal event EventHandler Changed;

		internal void NotifyChanged() => Changed?.Invoke(this, EventArgs.Empty);

		public string Caption { get { return caption; } set { caption = value; NotifyChanged(); } }
		public ToolDisplayStyle DisplayStyle { get; set; }
		public ToolAppearances AppearancesSmall { get; } = new ToolAppearances();
		public ToolAppearances AppearancesLarge { get; } = new ToolAppearances();
	}

	/// <summary>Properties every instance of one tool shares (caption, image, shortcut, enabled...).</summary>
	public class SharedProps : ToolPropsBase
	{
		private bool enabled = true;
		private bool visible = true;

		public ToolBase RootTool { get; internal set; }

		public string Key => RootTool?.Key;
		public string CustomizerCaption { get; set; }
		public string Category { get; set; }
		public string ToolTipText { get; set; }
		public string ToolTipTitle { get; set; }
		public string ToolTipTextFormatted { get; set; }
		public Shortcut Shortcut { get; set; }
		public bool ShowInCustomizer { get; set; } = true;
		public bool Spring { get; set; }
		public int Width { get; set; }
		public int MinWidth { get; set; }
		public int MaxWidth { get; set; }
		public bool AllowMultipleInstances { get; set; } = true;
		public object Tag { get; set; }
		public bool Enabled { get { return enabled; } set { if (enabled != value) { enabled = value; NotifyChanged(); } } }
		public bool Visible { get { return visible; } set { if (visible != value) { visible = value; NotifyChanged(); } } }
		public Cursor Cursor { get; set; }
	}

	/// <summary>Properties of one placement of a tool (on a toolbar or a menu).</summary>
	public class InstanceProps
	{
		public string Caption { get; set; }
		public bool IsFirstInGroup { get; set; }
		public bool RecentlyUsed { get; set; }
		public ToolDisplayStyle DisplayStyle { get; set; }
		public int Width { get; set; }
		public int MinimumWidth { get; set; }
		public DefaultableBoolean Visible { get; set; }
		public RibbonToolSize PreferredSizeOnRibbon { get; set; }
		public RibbonToolSize MinimumSizeOnRibbon { get; set; }
		public ToolAppearances AppearancesSmall { get; } = new ToolAppearances();
		public ToolAppearances AppearancesLarge { get; } = new ToolAppearances();
		public string ToolTipText { get; set; }
		public object Tag { get; set; }
	}

	/// <summary>A command of the toolbars manager. The root tool lives in the manager's Tools; toolbars and menus hold instances with the same key that share its SharedProps.</summary>
	public abstract class ToolBase : KeyedSubObjectBase, ICloneable, IProvideToolCustomizeInfo
	{
		private readonly SharedProps ownShared = new SharedProps();
		private InstanceProps instanceProps;

		protected ToolBase(string key)
		{
			Key = key;
			ownShared.RootTool = this;
		}

		internal object OwnerObject { get; set; }

		/// <summary>The manager this tool belongs to, found through its owner.</summary>
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				if (OwnerObject is UltraToolbarsManager)
					return (UltraToolbarsManager)OwnerObject;
				if (OwnerObject is UltraToolbar)
					return ((UltraToolbar)OwnerObject).ToolbarsManager;
				if (OwnerObject is ToolBase)
					return ((ToolBase)OwnerObject).ToolbarsManager;
				return null;
			}
		}

		public object Owner => OwnerObject;
		public bool OwnerIsToolbar => OwnerObject is UltraToolbar;
		public bool OwnerIsMenu => OwnerObject is PopupMenuTool;
		public UltraToolbar OwningToolbar => OwnerObject as UltraToolbar;
		public PopupMenuTool OwningMenu => OwnerObject as PopupMenuTool;
		/// <summary>
		/// This stub always gives null, even while the tool is shown, unlike Infragistics, which
		/// returns the UI element of a displayed tool instance.
		/// </summary>
		public UIElement UIElement => null;

		public bool IsRootTool => OwnerObject is UltraToolbarsManager || OwnerObject == null;

		/// <summary>The tool in the manager's Tools with this key (this tool if it is that one).</summary>
		public ToolBase RootTool
		{
			get
			{
				var manager = ToolbarsManager;
				if (manager == null || IsRootTool)
					return this;
				int index = manager.Tools.IndexOf(Key);
				return index >= 0 ? manager.Tools[index] : this;
			}
		}

		public SharedProps SharedProps => RootTool.ownShared;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public SharedProps SharedPropsInternal => ownShared;

		public InstanceProps InstanceProps => instanceProps ?? (instanceProps = new InstanceProps());

		public string CaptionResolved => InstanceProps.Caption ?? SharedProps.Caption ?? Key;

		public Shortcut ShortcutResolved => SharedProps.Shortcut;

		public bool EnabledResolved => SharedProps.Enabled && (ToolbarsManager == null || ToolbarsManager.Enabled);

		public bool VisibleResolved => SharedProps.Visible && InstanceProps.Visible != DefaultableBoolean.False;

		public bool IsActiveTool { get; internal set; }

		internal ToolStripItem ShownItem { get; set; }

		/// <summary>Width the tool takes where it is shown (its set width while it is not shown).</summary>
		public int WidthResolved => ShownItem != null && !ShownItem.IsDisposed && ShownItem.Owner != null ? ShownItem.Width : (InstanceProps.Width > 0 ? InstanceProps.Width : SharedProps.Width);

		public int Height => ShownItem != null && !ShownItem.IsDisposed && ShownItem.Owner != null ? ShownItem.Height : 0;

		public virtual bool IsInEditMode => false;

		public Control Control => (this as ControlContainerTool)?.ContainedControl;

		public ToolsCollectionBase ParentCollection { get; internal set; }

		/// <summary>Raises the manager's ToolClick for this tool.</summary>
		public virtual void PerformClick()
		{
			if (!EnabledResolved)
				return;
			OnClicking();
			ToolbarsManager?.RaiseToolClick(this);
		}

		protected virtual void OnClicking() { }

		/// <summary>Raised when the tool where it is shown becomes the hot tool (the mouse enters it).</summary>
		public event ToolEventHandler AfterToolActivate;

		/// <summary>Raises AfterToolActivate on this tool and on its root tool.</summary>
		internal void RaiseAfterToolActivate()
		{
			var args = new ToolEventArgs(this);
			AfterToolActivate?.Invoke(this, args);
			var root = RootTool;
			if (root != this)
				root.AfterToolActivate?.Invoke(root, args);
		}

		public virtual object Clone() => Clone(false);

		public virtual ToolBase Clone(bool cloneNewInstance)
		{
			var clone = (ToolBase)MemberwiseClone();
			clone.OwnerObject = null;
			clone.AfterToolActivate = null;
			clone.ParentCollection = null;
			clone.instanceProps = null;
			return clone;
		}

		internal Image ImageResolved(bool large)
		{
			var shared = SharedProps;
			return (large ? shared.AppearancesLarge.Image : null) ?? InstanceProps.AppearancesSmall.Image ?? shared.AppearancesSmall.Image ?? shared.AppearancesLarge.Image;
		}
	}

	/// <summary>A plain command button.</summary>
	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key) { }
	}

	/// <summary>A button that stays pressed; in an option set only one of the set is checked.</summary>
	public class StateButtonTool : ToolBase
	{
		private bool isChecked;

		public StateButtonTool(string key) : base(key) { }

		public StateButtonTool(string key, string optionSetKey) : base(key)
		{
			OptionSetKey = string.IsNullOrEmpty(optionSetKey) ? null : optionSetKey;
		}

		public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }

		public string OptionSetKey { get; set; }

		public OptionSet OptionSet
		{
			get
			{
				var manager = ToolbarsManager;
				return manager == null || OptionSetKey == null || !manager.OptionSets.Exists(OptionSetKey) ? null : manager.OptionSets[OptionSetKey];
			}
		}

		/// <summary>Checked state; it is shared by all instances through the root tool. Changing it raises ToolClick as a click would.</summary>
		public bool Checked
		{
			get { return RootTool == this ? isChecked : ((StateButtonTool)RootTool).isChecked; }
			set { SetChecked(value, true); }
		}

		private void SetChecked(bool value, bool raise)
		{
			var root = RootTool as StateButtonTool ?? this;
			if (root.isChecked == value)
				return;
			var set = OptionSet;
			if (!value && set != null && !set.AllowAllUp)
				return;
			root.isChecked = value;
			var manager = ToolbarsManager;
			if (value && set != null && manager != null)
			{
				foreach (var other in manager.Tools.OfType<StateButtonTool>())
				{
					if (other != root && other.OptionSetKey == OptionSetKey && other.isChecked)
					{
						other.isChecked = false;
						other.SharedProps.NotifyChanged();
					}
				}
			}
			root.SharedProps.NotifyChanged();
			if (raise)
				manager?.RaiseToolClick(this);
		}

		protected override void OnClicking()
		{
			root().isChecked = !root().isChecked || (OptionSet != null && !OptionSet.AllowAllUp);
			SharedProps.NotifyChanged();
		}

		private StateButtonTool root() => RootTool as StateButtonTool ?? this;
	}

	/// <summary>A text shown on a toolbar or menu.</summary>
	public class LabelTool : ToolBase
	{
		public LabelTool(string key) : base(key) { }
	}

	/// <summary>A tool that opens a menu of tools.</summary>
	/// <summary>Base of the tools that drop down something: a menu or a control.</summary>
	public abstract class PopupToolBase : ToolBase
	{
		protected PopupToolBase(string key) : base(key) { }

		public DropDownArrowStyle DropDownArrowStyle { get; set; }
	}

	public class PopupMenuTool : PopupToolBase
	{
		private readonly ToolsCollection tools;

		public PopupMenuTool(string key) : base(key)
		{
			tools = new ToolsCollection(this);
		}

		/// <summary>Tools of the menu; instances show the menu of their root tool.</summary>
		public ToolsCollection Tools => RootTool is PopupMenuTool && RootTool != this ? ((PopupMenuTool)RootTool).tools : tools;

		public PopupStyle PopupStyle { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
		public bool IsOpen { get; internal set; }
		public PopupMenuSettings Settings { get; } = new PopupMenuSettings();

		/// <summary>Opens the menu at the mouse.</summary>
		public void ShowPopup() => ShowPopup(Control.MousePosition, null);

		/// <summary>Opens the menu at <paramref name="screenPoint"/>, on the side of it that <paramref name="position"/> names, clear of <paramref name="exclusionRect"/>.</summary>
		public void ShowPopup(Point screenPoint, Rectangle exclusionRect, DropDownPosition position)
		{
			var menu = ToolbarsManager?.BuildContextMenu(this);
			if (menu == null || menu.Items.Count == 0)
				return;
			IsOpen = true;
			menu.Closed += (s, e) => IsOpen = false;
			switch (position)
			{
				case DropDownPosition.RightOfOrigin: menu.Show(new Point(System.Math.Max(screenPoint.X, exclusionRect.Right), screenPoint.Y), ToolStripDropDownDirection.BelowRight); break;
				case DropDownPosition.LeftOfOrigin: menu.Show(new Point(System.Math.Min(screenPoint.X, exclusionRect.Left), screenPoint.Y), ToolStripDropDownDirection.BelowLeft); break;
				case DropDownPosition.AboveOrigin: menu.Show(new Point(screenPoint.X, System.Math.Min(screenPoint.Y, exclusionRect.Top)), ToolStripDropDownDirection.AboveRight); break;
				default: menu.Show(new Point(screenPoint.X, System.Math.Max(screenPoint.Y, exclusionRect.Bottom)), ToolStripDropDownDirection.BelowRight); break;
			}
		}

		/// <summary>
		/// The owner argument is ignored in this stub, which opens the menu at screenPoint alone,
		/// unlike Infragistics, where it names the control that owns the popup.
		/// </summary>
		public void ShowPopup(Point screenPoint, Control owner)
		{
			var manager = ToolbarsManager;
			if (manager == null)
				return;
			var menu = manager.BuildContextMenu(this);
			if (menu.Items.Count == 0)
				return;
			IsOpen = true;
			menu.Closed += (s, e) => IsOpen = false;
			menu.Show(screenPoint);
		}

		internal ToolStripDropDownItem ShownItem { get; set; }

		/// <summary>Opens the menu below the tool where it is shown on a toolbar, else at the mouse.</summary>
		public void DropDown()
		{
			if (ShownItem != null && !ShownItem.IsDisposed && ShownItem.Owner != null && ShownItem.Owner.Visible)
				ShownItem.ShowDropDown();
			else
				ShowPopup();
		}

		public void ClosePopup()
		{
			ToolbarsManager?.CloseOpenMenus();
		}
	}

	public class PopupMenuSettings
	{
		public ToolDisplayStyle ToolDisplayStyle { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
		public Appearance IconAreaAppearance { get; set; } = new Appearance();
		public Appearance HotTrackAppearance { get; set; } = new Appearance();
		public Appearance ToolAppearance { get; set; } = new Appearance();
	}

	/// <summary>A text box on a toolbar.</summary>
	public class TextBoxTool : ToolBase
	{
		private string text;

		public TextBoxTool(string key) : base(key) { }

		public virtual string Text
		{
			get { return text; }
			set { text = value; SharedProps.NotifyChanged(); ToolbarsManager?.RaiseToolValueChanged(this); }
		}

		public string NullText { get; set; }
		public Appearance EditAppearance { get; set; } = new Appearance();
		public override bool IsInEditMode => IsActiveTool;

		public void ResetText() => Text = null;

		/// <summary>The box showing the tool on a toolbar, while there is one.</summary>
		internal Control EditControl { get; set; }

		private bool HasEditControl => EditControl != null && !EditControl.IsDisposed;

		/// <summary>Selected part of the edit text while the tool's box is shown.</summary>
		public string SelectedText
		{
			get { return !HasEditControl ? string.Empty : (EditControl as TextBoxBase)?.SelectedText ?? (EditControl as ComboBox)?.SelectedText ?? string.Empty; }
			set
			{
				if (!HasEditControl)
					return;
				if (EditControl is TextBoxBase) ((TextBoxBase)EditControl).SelectedText = value ?? string.Empty;
				else if (EditControl is ComboBox) ((ComboBox)EditControl).SelectedText = value ?? string.Empty;
				Text = EditControl.Text;
			}
		}

		public int SelectionStart
		{
			get { return !HasEditControl ? 0 : (EditControl as TextBoxBase)?.SelectionStart ?? (EditControl as ComboBox)?.SelectionStart ?? 0; }
			set { if (EditControl is TextBoxBase) ((TextBoxBase)EditControl).SelectionStart = value; else if (EditControl is ComboBox) ((ComboBox)EditControl).SelectionStart = value; }
		}

		public int SelectionLength
		{
			get { return !HasEditControl ? 0 : (EditControl as TextBoxBase)?.SelectionLength ?? (EditControl as ComboBox)?.SelectionLength ?? 0; }
			set { if (EditControl is TextBoxBase) ((TextBoxBase)EditControl).SelectionLength = value; else if (EditControl is ComboBox) ((ComboBox)EditControl).SelectionLength = value; }
		}
	}

	/// <summary>A drop-down of values (a ValueList) on a toolbar.</summary>
	public class ComboBoxTool : TextBoxTool
	{
		private int selectedIndex = -1;
		private string text;

		public ComboBoxTool(string key) : base(key) { }

		public ValueList ValueList { get; set; } = new ValueList();

		public DropDownStyle DropDownStyle { get; set; }

		public AutoCompleteMode AutoCompleteMode { get; set; }

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				if (value < -1 || value >= ValueList.ValueListItems.Count)
					throw new ArgumentOutOfRangeException(nameof(value));
				if (selectedIndex == value)
					return;
				selectedIndex = value;
				text = value >= 0 ? ValueList.ValueListItems[value].DisplayText : null;
				SharedProps.NotifyChanged();
				ToolbarsManager?.RaiseToolValueChanged(this);
			}
		}

		public ValueListItem SelectedItem
		{
			get { return selectedIndex >= 0 && selectedIndex < ValueList.ValueListItems.Count ? ValueList.ValueListItems[selectedIndex] : null; }
			set { SelectedIndex = value == null ? -1 : ValueList.ValueListItems.IndexOf(value); }
		}

		public object Value
		{
			get { return SelectedItem != null ? SelectedItem.DataValue : text; }
			set
			{
				int index = ValueList.ValueListItems.ToList().FindIndex(i => Equals(i.DataValue, value));
				if (index >= 0)
					SelectedIndex = index;
				else
					Text = Convert.ToString(value);
			}
		}

		public override string Text
		{
			get { return text; }
			set
			{
				text = value;
				int index = ValueList.ValueListItems.ToList().FindIndex(i => i.DisplayText == value);
				selectedIndex = index;
				SharedProps.NotifyChanged();
				ToolbarsManager?.RaiseToolValueChanged(this);
			}
		}
	}

	/// <summary>A combo of the installed font names.</summary>
	public class FontListTool : ComboBoxTool
	{
		public FontListTool(string key) : base(key)
		{
			foreach (var family in FontFamily.Families)
				ValueList.ValueListItems.Add(family.Name, family.Name);
		}
	}

	/// <summary>A tool that shows a WinForms control.</summary>
	public class ControlContainerTool : ToolBase
	{
		private Control control;

		public ControlContainerTool(string key) : base(key) { }

		public Control Control
		{
			get { return ContainedControl; }
			set { control = value; }
		}

		/// <summary>The control shown: set on this tool or its root tool, else found by ControlName among the controls of the manager's container.</summary>
		internal Control ContainedControl
		{
			get
			{
				var found = (RootTool as ControlContainerTool)?.control ?? control;
				if (found != null || string.IsNullOrEmpty(ControlName))
					return found;
				var container = ToolbarsManager?.DockWithinContainer;
				return container?.Controls.Find(ControlName, true).FirstOrDefault();
			}
		}

		public string ControlName { get; set; }

		public bool CanSetWidth { get; set; }
	}

	/// <summary>A tool that drops down a control (a filter editor, a picker) instead of a menu.</summary>
	public class PopupControlContainerTool : PopupToolBase
	{
		private Control control;

		public PopupControlContainerTool(string key) : base(key) { }

		/// <summary>The control shown in the drop-down; instances show their root tool's control.</summary>
		public Control Control
		{
			get { return (RootTool as PopupControlContainerTool)?.control ?? control; }
			set
			{
				var root = RootTool as PopupControlContainerTool ?? this;
				root.control = value;
			}
		}

		public string ControlName { get; set; }


		public bool IsOpen => ShownDropDown != null && !ShownDropDown.IsDisposed && ShownDropDown.Visible;

		internal ToolStripDropDown ShownDropDown { get; set; }

		/// <summary>Opens the control below the tool where it is shown, else at the mouse.</summary>
		public void DropDown()
		{
			var item = ShownItem as ToolStripDropDownItem;
			if (item != null && !item.IsDisposed && item.Owner != null && item.Owner.Visible)
				item.ShowDropDown();
			else
				ToolbarsManager?.ShowControlPopup(this, Control.MousePosition);
		}

		public void ClosePopup()
		{
			if (IsOpen)
				ShownDropDown.Close();
		}
	}

	/// <summary>A progress bar on a toolbar or status area.</summary>
	public class ProgressBarTool : ToolBase
	{
		public ProgressBarTool(string key) : base(key) { }

		public int Minimum { get; set; }
		public int Maximum { get; set; } = 100;

		private int value;

		public int Value
		{
			get { return value; }
			set { this.value = Math.Max(Minimum, Math.Min(Maximum, value)); SharedProps.NotifyChanged(); }
		}

		public ProgressBarToolStyle Style { get; set; }
	}

	/// <summary>A list of items that show in a menu as separate entries; clicking one raises ToolClick with the list tool, SelectedItemIndex telling which.</summary>
	public class ListTool : ToolBase
	{
		public ListTool(string key) : base(key)
		{
			ListToolItems = new ListToolItemsCollection(this);
		}

		public ListToolItemsCollection ListToolItems { get; private set; }

		public int SelectedItemIndex { get; set; } = -1;

		public ListToolItem SelectedItem => SelectedItemIndex >= 0 && SelectedItemIndex < ListToolItems.Count ? ListToolItems[SelectedItemIndex] : null;

		public bool DisplayCheckmarks { get; set; }

		public bool DisplayCheckmark { get { return DisplayCheckmarks; } set { DisplayCheckmarks = value; } }

		private int updateCount;

		public void BeginUpdate() => updateCount++;

		/// <summary>Ends a batch of item changes and lets menus show the new items.</summary>
		public void EndUpdate()
		{
			if (updateCount > 0 && --updateCount == 0)
				SharedProps.NotifyChanged();
		}

		public int MaxItemsToDisplay { get; set; }

		public string MoreItemsText { get; set; }

		public LabelMenuDisplayStyle LabelMenuDisplayStyle { get; set; }

		public override ToolBase Clone(bool cloneNewInstance)
		{
			var clone = (ListTool)base.Clone(cloneNewInstance);
			clone.ListToolItems = ListToolItems;
			return clone;
		}

		internal void ClickItem(ListToolItem item)
		{
			SelectedItemIndex = ListToolItems.IndexOf(item);
			PerformClick();
		}
	}

	public class ListToolItem : KeyedSubObjectBase
	{
		public ListToolItem() { }

		public ListToolItem(string key) { Key = key; }

		public ListToolItem(string key, string text) : this(key) { Text = text; }

		public ListToolItem(string key, string text, bool isChecked) : this(key, text) { Checked = isChecked; }

		public string Text { get; set; }
		public bool Checked { get; set; }
		public bool Enabled { get; set; } = true;
		public bool IsFirstInGroup { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
		public object Value { get; set; }
		public SharedProps SharedProps { get; } = new SharedProps();
		public ValueListItemsCollection ValueListItems => valueList.ValueListItems;
		private readonly ValueList valueList = new ValueList();
		public ListToolItemsCollection ParentCollection => ListTool?.ListToolItems;
		public ListTool ListTool { get; internal set; }
		public int Index => ListTool == null ? -1 : ListTool.ListToolItems.IndexOf(this);
	}

	public class ListToolItemsCollection : KeyedSubObjectsCollectionBase<ListToolItem>
	{
		private readonly ListTool owner;

		internal ListToolItemsCollection(ListTool owner) { this.owner = owner; }

		public ListTool ListTool => owner;

		protected override void OnAdding(ListToolItem item) => item.ListTool = owner;

		public ListToolItem Add(string key, string text) => AddItem(new ListToolItem(key, text));

		public ListToolItem Add(string key, string text, bool isChecked) => AddItem(new ListToolItem(key, text, isChecked));

		private ListToolItem AddItem(ListToolItem item)
		{
			Add(item);
			return item;
		}
	}

	/// <summary>A group of state buttons of which only one is checked at a time.</summary>
	public class OptionSet : KeyedSubObjectBase
	{
		public OptionSet() { }

		public OptionSet(string key) { Key = key; }

		public OptionSet(bool allowAllUp, string key) : this(key) { AllowAllUp = allowAllUp; }

		public bool AllowAllUp { get; set; } = true;

		public UltraToolbarsManager ToolbarsManager { get; internal set; }

		public IEnumerable<StateButtonTool> Tools => ToolbarsManager == null ? Enumerable.Empty<StateButtonTool>() : ToolbarsManager.Tools.OfType<StateButtonTool>().Where(t => t.OptionSetKey == Key);
	}

	public class OptionSetCollection : KeyedSubObjectsCollectionBase<OptionSet>
	{
		private readonly UltraToolbarsManager manager;

		internal OptionSetCollection(UltraToolbarsManager manager) { this.manager = manager; }

		protected override void OnAdding(OptionSet item) => item.ToolbarsManager = manager;

		public OptionSet Add(string key) => Add(true, key);

		public OptionSet Add(bool allowAllUp, string key)
		{
			var set = new OptionSet(allowAllUp, key);
			Add(set);
			return set;
		}

		public void AddRange(params OptionSet[] sets) => base.AddRange(sets);
	}

	/// <summary>Tools of an owner (the manager, a toolbar, a popup menu).</summary>
	public class ToolsCollectionBase : KeyedSubObjectsCollectionBase<ToolBase>
	{
		internal ToolsCollectionBase(object owner)
		{
			Owner = owner;
		}

		public object Owner { get; }

		internal UltraToolbarsManager Manager => Owner as UltraToolbarsManager ?? (Owner as UltraToolbar)?.ToolbarsManager ?? (Owner as ToolBase)?.ToolbarsManager;

		protected override void OnAdding(ToolBase item)
		{
			item.OwnerObject = Owner;
			item.ParentCollection = this;
		}

		protected override void OnRemoved(ToolBase item)
		{
			if (item.ParentCollection == this)
			{
				item.OwnerObject = null;
				item.ParentCollection = null;
			}
			Manager?.OnToolsChanged();
		}

		public override int Add(ToolBase item)
		{
			int index = base.Add(item);
			Manager?.OnToolsChanged();
			return index;
		}

		public void AddRange(ToolBase[] tools) => base.AddRange(tools);

		public bool Contains(string key) => Exists(key);
	}

	/// <summary>Tools of a toolbar or popup menu: instances of the manager's root tools.</summary>
	public class ToolsCollection : ToolsCollectionBase
	{
		internal ToolsCollection(object owner) : base(owner) { }

		/// <summary>Adds an instance of the manager's root tool with the given key.</summary>
		public ToolBase AddTool(string key) => InsertTool(Count, key);

		public void AddToolRange(string[] keys)
		{
			foreach (var key in keys)
				AddTool(key);
		}

		public ToolBase InsertTool(int index, string key)
		{
			var manager = Manager;
			if (manager == null || !manager.Tools.Exists(key))
				throw new ArgumentException("No tool with this key in the manager: " + key, nameof(key));
			var instance = manager.Tools[key].Clone(true);
			Insert(index, instance);
			manager.OnToolsChanged();
			return instance;
		}
	}

	/// <summary>The manager's root tools.</summary>
	public class RootToolsCollection : ToolsCollectionBase
	{
		internal RootToolsCollection(UltraToolbarsManager owner) : base(owner) { }
	}
}
