// Stand-in for the Infragistics WinForms suite (Infragistics.Win): tool tips, scroll bar look, layout and printing pieces.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>A tool tip shown for a control at a chosen place, hidden after AutoPopDelay.</summary>
	public class ToolTip : IDisposable
	{
		private readonly Control owner;
		private readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();

		public ToolTip(Control owner)
		{
			this.owner = owner;
		}

		public string ToolTipText { get; set; }
		public string ToolTipTitle { get; set; }
		public ToolTipDisplayStyle DisplayStyle { get; set; }
		public int AutoPopDelay { get; set; } = 5000;
		public int InitialDelay { get; set; }
		public Image ToolTipImage { get; set; }
		public Appearance Appearance { get; } = new Appearance();

		/// <summary>Shows the text at a screen point.</summary>
		public void Show(Point screenPoint)
		{
			if (owner == null || owner.IsDisposed)
				return;
			tip.ToolTipTitle = ToolTipTitle ?? string.Empty;
			tip.IsBalloon = DisplayStyle == ToolTipDisplayStyle.BalloonTip;
			// Only the text, title and balloon style reach the WinForms tool tip in this stub:
			// ToolTipImage, Appearance and InitialDelay are stored but never used, whereas the
			// Infragistics tool tip draws its image and appearance.
			tip.Show(ToolTipText ?? string.Empty, owner, owner.PointToClient(screenPoint), AutoPopDelay > 0 ? AutoPopDelay : 5000);
		}

		public void Hide()
		{
			if (owner != null && !owner.IsDisposed)
				tip.Hide(owner);
		}

		public void Dispose() => tip.Dispose();
	}
}

namespace Infragistics.Win.UltraWinToolTip
{
	/// <summary>Tool tip settings of one control.</summary>
	public class UltraToolTipInfo
	{
		public UltraToolTipInfo() { }

		/// <summary>
		/// The toolTipImage argument is ignored and ToolTipImage stays at Default in this stub,
		/// unlike the Infragistics class, whose constructor stores it.
		/// </summary>
		public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
		{
			ToolTipText = toolTipText;
			ToolTipTitle = toolTipTitle;
			Enabled = enabled;
		}

		public string ToolTipText { get; set; }
		public string ToolTipTitle { get; set; }
		public ToolTipImage ToolTipImage { get; set; }
		public DefaultableBoolean Enabled { get; set; }
		public Appearance Appearance { get; } = new Appearance();
	}

	public enum ToolTipImage { Default = 0, None, Error, Info, Warning }

	/// <summary>Gives controls tool tips with a title.</summary>
	[ProvideProperty("UltraToolTip", typeof(Control))]
	public class UltraToolTipManager : Component, IExtenderProvider
	{
		private readonly Dictionary<Control, UltraToolTipInfo> infos = new Dictionary<Control, UltraToolTipInfo>();
		private readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();

		public UltraToolTipManager() { }

		public UltraToolTipManager(IContainer container)
		{
			container?.Add(this);
		}

		public Control ContainingControl { get; set; }
		public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
		public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }
		public ToolTipDisplayStyle DisplayStyle { get; set; }
		public bool Enabled { get { return tip.Active; } set { tip.Active = value; } }

		public bool CanExtend(object extendee) => extendee is Control;

		public UltraToolTipInfo GetUltraToolTip(Control control)
		{
			UltraToolTipInfo info;
			if (!infos.TryGetValue(control, out info))
			{
				info = new UltraToolTipInfo();
				infos[control] = info;
			}
			return info;
		}

		public void SetUltraToolTip(Control control, UltraToolTipInfo info)
		{
			infos[control] = info;
			// One WinForms tool tip serves every control here, so the last non-empty title set
			// becomes the title for all controls, and the info's image and appearance are not
			// shown; in Infragistics each control's tool tip keeps its own title and image.
			tip.SetToolTip(control, info == null || info.Enabled == DefaultableBoolean.False ? null : info.ToolTipText);
			if (info != null && !string.IsNullOrEmpty(info.ToolTipTitle))
				tip.ToolTipTitle = info.ToolTipTitle;
		}

		public void ShowToolTip(Control control)
		{
			UltraToolTipInfo info;
			if (infos.TryGetValue(control, out info) && info.Enabled != DefaultableBoolean.False)
				tip.Show(info.ToolTipText ?? string.Empty, control, tip.AutoPopDelay);
		}

		/// <summary>Shows the control's tool tip at a screen point; with autoHide it closes after AutoPopDelay.</summary>
		public void ShowToolTip(Control control, bool autoHide, Point location)
		{
			UltraToolTipInfo info;
			if (!infos.TryGetValue(control, out info) || info.Enabled == DefaultableBoolean.False)
				return;
			if (autoHide)
				tip.Show(info.ToolTipText ?? string.Empty, control, control.PointToClient(location), tip.AutoPopDelay);
			else
				tip.Show(info.ToolTipText ?? string.Empty, control, control.PointToClient(location));
		}

		public void HideToolTip()
		{
			foreach (var control in infos.Keys)
				tip.Hide(control);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				tip.Dispose();
			base.Dispose(disposing);
		}
	}
}

namespace Infragistics.Win.UltraWinToolTip
{
	/// <summary>Shows tool tips for the elements of a control: PrepareToolTip fills the info for the element under the mouse.</summary>
	public abstract class UltraToolTipContextHelperBase : IDisposable
	{
		private UIElement lastElement;

		protected UltraToolTipContextHelperBase(Control control, UltraToolTipManager toolTipManager)
		{
			Control = control;
			ToolTipManager = toolTipManager;
			control.MouseMove += Control_MouseMove;
			control.MouseLeave += Control_MouseLeave;
		}

		public Control Control { get; }
		public UltraToolTipManager ToolTipManager { get; }

		protected abstract bool PrepareToolTip(UIElement element, UltraToolTipInfo toolTipInfo);

		private void Control_MouseMove(object sender, MouseEventArgs e)
		{
			var element = (Control as UltraControlBase)?.ElementFromPoint(e.Location);
			if (element == null || (lastElement != null && Equals(lastElement.Context, element.Context) && lastElement.GetType() == element.GetType()))
				return;
			lastElement = element;
			var info = new UltraToolTipInfo();
			if (PrepareToolTip(element, info) && !string.IsNullOrEmpty(info.ToolTipText))
			{
				ToolTipManager.SetUltraToolTip(Control, info);
				ToolTipManager.ShowToolTip(Control);
			}
			else
				ToolTipManager.HideToolTip();
		}

		private void Control_MouseLeave(object sender, EventArgs e)
		{
			lastElement = null;
			ToolTipManager.HideToolTip();
		}

		public void Dispose()
		{
			Control.MouseMove -= Control_MouseMove;
			Control.MouseLeave -= Control_MouseLeave;
		}
	}
}

namespace Infragistics.Win.UltraWinScrollBar
{
	public enum ScrollBarDisplayStyle { Default = 0, Always, RequiredOnly, Never }
	public enum ScrollBarArrowStyle { Default = 0, BothAtLeftTop, BothAtRightBottom, OneAtEachEnd, None }
	public enum ScrollBarAction { SmallIncrement = 0, SmallDecrement, LargeIncrement, LargeDecrement, First, Last }

	/// <summary>Range, steps and look of a scroll bar; Scroll is raised when its value changes.</summary>
	public class ScrollBarInfo
	{
		private int value;

		public bool Enabled { get; set; } = true;
		public int Minimum { get; set; }
		public int Maximum { get; set; } = 100;
		public int SmallChange { get; set; } = 1;
		public int LargeChange { get; set; } = 10;
		public System.Windows.Forms.Orientation Orientation { get; set; } = System.Windows.Forms.Orientation.Vertical;
		public ScrollBarLook ScrollBarLook { get; set; } = new ScrollBarLook();
		public bool SetFocusOnClick { get; set; }

		public int Value
		{
			get { return value; }
			set
			{
				int clamped = Math.Max(Minimum, Math.Min(Math.Max(Minimum, Maximum - LargeChange + 1), value));
				if (clamped == this.value)
					return;
				this.value = clamped;
				Changed?.Invoke(this, EventArgs.Empty);
			}
		}

		internal event EventHandler Changed;

		public event ScrollEventHandler Scroll;

		internal void RaiseScroll(ScrollEventArgs e) => Scroll?.Invoke(this, e);
	}

	public class ScrollBarEventManager
	{
		public bool AllEventsEnabled { get; set; } = true;
	}

	/// <summary>A scroll bar (a WinForms scroll bar inside) whose range and look come from ScrollBarInfo.</summary>
	public class UltraScrollBar : UltraControlBase
	{
		private System.Windows.Forms.ScrollBar bar;
		private bool syncing;

		public UltraScrollBar()
		{
			ScrollBarInfo.Changed += (s, e) => Sync();
			CreateBar();
		}

		public ScrollBarInfo ScrollBarInfo { get; } = new ScrollBarInfo();
		public ScrollBarEventManager EventManager { get; } = new ScrollBarEventManager();
		public Size NonAutoSize { get; set; }
		/// <summary>
		/// These look settings are only stored in this stub: the inner WinForms bar has no min/max
		/// buttons and fixed arrows, while the Infragistics scroll bar draws the buttons and arrow
		/// layout they choose.
		/// </summary>
		public DefaultableBoolean ShowMinMaxButtons { get { return ScrollBarInfo.ScrollBarLook.ShowMinMaxButtons; } set { ScrollBarInfo.ScrollBarLook.ShowMinMaxButtons = value; } }
		public ScrollBarArrowStyle ScrollBarArrowStyle { get { return ScrollBarInfo.ScrollBarLook.ScrollBarArrowStyle; } set { ScrollBarInfo.ScrollBarLook.ScrollBarArrowStyle = value; } }
		public int Value { get { return ScrollBarInfo.Value; } set { ScrollBarInfo.Value = value; } }
		public int Minimum { get { return ScrollBarInfo.Minimum; } set { ScrollBarInfo.Minimum = value; Sync(); } }
		public int Maximum { get { return ScrollBarInfo.Maximum; } set { ScrollBarInfo.Maximum = value; Sync(); } }
		public int SmallChange { get { return ScrollBarInfo.SmallChange; } set { ScrollBarInfo.SmallChange = value; Sync(); } }
		public int LargeChange { get { return ScrollBarInfo.LargeChange; } set { ScrollBarInfo.LargeChange = value; Sync(); } }

		public event ScrollEventHandler Scroll;
		public event EventHandler ValueChanged;

		private void CreateBar()
		{
			if (bar != null)
			{
				Controls.Remove(bar);
				bar.Dispose();
			}
			bar = ScrollBarInfo.Orientation == System.Windows.Forms.Orientation.Vertical ? (System.Windows.Forms.ScrollBar)new VScrollBar() : new HScrollBar();
			bar.Dock = DockStyle.Fill;
			bar.Scroll += (s, e) =>
			{
				if (syncing)
					return;
				ScrollBarInfo.Value = e.NewValue;
				if (!EventManager.AllEventsEnabled)
					return;
				Scroll?.Invoke(this, e);
				ScrollBarInfo.RaiseScroll(e);
			};
			Controls.Add(bar);
			Sync();
		}

		/// <summary>Carries the range, steps and value over to the inner bar; raises ValueChanged.</summary>
		private void Sync()
		{
			if (bar == null)
				return;
			if ((ScrollBarInfo.Orientation == System.Windows.Forms.Orientation.Vertical) != (bar is VScrollBar))
			{
				CreateBar();
				return;
			}
			syncing = true;
			try
			{
				bar.Minimum = ScrollBarInfo.Minimum;
				bar.Maximum = Math.Max(ScrollBarInfo.Minimum, ScrollBarInfo.Maximum);
				bar.SmallChange = Math.Max(0, ScrollBarInfo.SmallChange);
				bar.LargeChange = Math.Max(0, ScrollBarInfo.LargeChange);
				bar.Enabled = ScrollBarInfo.Enabled;
				int value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, ScrollBarInfo.Value));
				if (bar.Value != value)
				{
					bar.Value = value;
					if (EventManager.AllEventsEnabled)
						ValueChanged?.Invoke(this, EventArgs.Empty);
				}
			}
			finally { syncing = false; }
		}

		/// <summary>Moves the value by a step or to an end and raises Scroll.</summary>
		public void PerformAction(ScrollBarAction action)
		{
			int old = Value;
			switch (action)
			{
				case ScrollBarAction.SmallIncrement: Value += SmallChange; break;
				case ScrollBarAction.SmallDecrement: Value -= SmallChange; break;
				case ScrollBarAction.LargeIncrement: Value += LargeChange; break;
				case ScrollBarAction.LargeDecrement: Value -= LargeChange; break;
				case ScrollBarAction.First: Value = Minimum; break;
				case ScrollBarAction.Last: Value = Maximum; break;
			}
			if (Value == old || !EventManager.AllEventsEnabled)
				return;
			var type = action == ScrollBarAction.SmallIncrement ? ScrollEventType.SmallIncrement : action == ScrollBarAction.SmallDecrement ? ScrollEventType.SmallDecrement : action == ScrollBarAction.LargeIncrement ? ScrollEventType.LargeIncrement : action == ScrollBarAction.LargeDecrement ? ScrollEventType.LargeDecrement : action == ScrollBarAction.First ? ScrollEventType.First : ScrollEventType.Last;
			var e = new ScrollEventArgs(type, old, Value, ScrollBarInfo.Orientation == System.Windows.Forms.Orientation.Vertical ? ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll);
			Scroll?.Invoke(this, e);
			ScrollBarInfo.RaiseScroll(e);
		}
	}

	/// <summary>How the scroll bars of a control look.</summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ScrollBarLook
	{
		public DefaultableBoolean ShowMinMaxButtons { get; set; }
		public ScrollBarArrowStyle ScrollBarArrowStyle { get; set; }
		public ScrollBarDisplayStyle ScrollBarDisplayStyle { get; set; }
		public Appearance Appearance { get; } = new Appearance();
	}
}

namespace Infragistics.Win.Layout
{
	public enum GridBagLayoutAllowMoving { Default = 0, None, AllowAll, AllowRearrange, AllowOriginXChange, AllowOriginYChange }
	public enum GridBagLayoutAllowSpanSizing { Default = 0, None, AllowAll, Both }
}

namespace Infragistics.Win.Printing
{
	public class PrintingEventArgs : CancelEventArgs
	{
	}

	public delegate void PrintingEventHandler(object sender, PrintingEventArgs e);

	/// <summary>A print preview of a document; Printing is raised before the document is printed and may cancel it.</summary>
	public class UltraPrintPreviewDialog : PrintPreviewDialog
	{
		public UltraPrintPreviewDialog() { }

		public UltraPrintPreviewDialog(IContainer container) : this()
		{
			container?.Add(this);
		}

		public event PrintingEventHandler Printing;

		/// <summary>Prints the document unless a Printing handler cancels.</summary>
		public bool Print()
		{
			var e = new PrintingEventArgs();
			Printing?.Invoke(this, e);
			if (e.Cancel || Document == null)
				return false;
			Document.Print();
			return true;
		}
	}
}

namespace Infragistics.Win.AppStyling
{
	/// <summary>Loads application style libraries; holds the name of the library in use.</summary>
	public static class StyleManager
	{
		public static string LibraryPath { get; private set; }

		public static event EventHandler StyleChanged;

		public static bool Load(string fileName)
		{
			// Any file that exists is accepted in this stub and its contents are never read or
			// applied, unlike the Infragistics StyleManager, which loads the style library from
			// the file.
			if (!System.IO.File.Exists(fileName))
				return false;
			LibraryPath = fileName;
			StyleChanged?.Invoke(null, EventArgs.Empty);
			return true;
		}

		public static void Reset()
		{
			LibraryPath = null;
			StyleChanged?.Invoke(null, EventArgs.Empty);
		}
	}
}

namespace Infragistics.Design.Shared.Palette
{
	/// <summary>Holds the namespace that the program imports (design-time palettes are not part of the run time).</summary>
	internal static class NamespaceHolder { internal const string Name = nameof(Palette); }
}

namespace Infragistics.Design.Shared.Styles
{
	/// <summary>Holds the namespace that the program imports (design-time styles are not part of the run time).</summary>
	internal static class NamespaceHolder { internal const string Name = nameof(Styles); }
}
