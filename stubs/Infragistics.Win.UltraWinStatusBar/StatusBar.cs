// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinStatusBar): the status bar with text, button, progress and control panels.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>
	/// Lays out and paints a row of status panels. Panels join the bar through the panels
	/// collection, which sets their StatusBar link. After that, a change to a panel's text, checked
	/// state or progress value repaints only that panel, while a change to its width, visibility,
	/// style or hosted control re-runs the layout. Layout and repaint both stay off from
	/// BeginUpdate until the outermost EndUpdate. Panel bounds are never stored; layout, painting,
	/// mouse hit tests and WidthResolved each recompute them from the current panels and client
	/// width.
	/// </summary>
	public enum PanelStyle { Default = 0, Text, AutoStatusText, Button, StateButton, ControlContainer, Control = ControlContainer, Progress, ProgressBar = Progress, Date, Time, KeyState, MDIList, CursorPosition, Marquee }
	public enum PanelSizingMode { Default = 0, Fixed, Automatic, Spring, Adjustable }

	/// <summary>Value and range of a progress panel.</summary>
	public class ProgressBarInfo
	{
		internal event EventHandler Changed;
		private int value;
		public int Minimum { get; set; }
		public int Maximum { get; set; } = 100;
		public int Value { get { return value; } set { this.value = Math.Max(Minimum, Math.Min(Maximum, value)); Changed?.Invoke(this, EventArgs.Empty); } }
		public string Label { get; set; }
		public bool ShowLabel { get; set; }
		public Infragistics.Win.UltraWinProgressBar.ProgressBarStyle Style { get; set; }
		public Appearance Appearance { get; set; } = new Appearance();
		public Appearance FillAppearance { get; set; } = new Appearance();
	}

	/// <summary>A panel of the status bar.</summary>
	public class UltraStatusPanel : KeyedSubObjectBase
	{
		private string text;
		private bool visible = true;
		private int width = 100;
		private PanelStyle style;
		private Control control;

		public UltraStatusPanel()
		{
			ProgressBarInfo.Changed += (s, e) => StatusBar?.UpdatePanel(this);
		}

		public UltraStatusPanel(string key) : this() { Key = key; }

		public UltraStatusBar StatusBar { get; internal set; }
		public string Text { get { return text; } set { text = value; StatusBar?.UpdatePanel(this); } }
		public bool Visible { get { return visible; } set { visible = value; StatusBar?.LayoutPanels(); } }
		public int Width { get { return width; } set { width = value; StatusBar?.LayoutPanels(); } }
		public int MinWidth { get; set; }
		public PanelStyle Style { get { return style; } set { style = value; StatusBar?.LayoutPanels(); } }
		public PanelSizingMode SizingMode { get; set; }
		public Control Control { get { return control; } set { control = value; StatusBar?.LayoutPanels(); } }
		public Appearance Appearance { get; set; } = new Appearance();
		public ProgressBarInfo ProgressBarInfo { get; } = new ProgressBarInfo();
		public string ToolTipText { get; set; }
		public bool Enabled { get; set; } = true;
		public Size Padding { get; set; }

		private bool isChecked;

		/// <summary>Pressed state of a state-button panel.</summary>
		public bool Checked { get { return isChecked; } set { isChecked = value; StatusBar?.UpdatePanel(this); } }
		public int Index => StatusBar == null ? -1 : StatusBar.Panels.IndexOf(this);

		/// <summary>Width the panel takes now.</summary>
		public int WidthResolved => StatusBar?.PanelBounds(this).Width ?? width;

		public UIElement UIElement => StatusBar == null ? null : new UIElement(new ControlUIElementBase(StatusBar, StatusBar), StatusBar, this) { Rect = StatusBar.PanelBounds(this) };
	}

	public class StatusPanelsCollection : KeyedSubObjectsCollectionBase<UltraStatusPanel>
	{
		private readonly UltraStatusBar bar;

		internal StatusPanelsCollection(UltraStatusBar bar) { this.bar = bar; }

		protected override void OnAdding(UltraStatusPanel item) => item.StatusBar = bar;

		protected override void OnRemoved(UltraStatusPanel item)
		{
			item.StatusBar = null;
			bar.LayoutPanels();
		}

		public override int Add(UltraStatusPanel item)
		{
			int index = base.Add(item);
			bar.LayoutPanels();
			return index;
		}

		public UltraStatusPanel Add(string key, PanelStyle style)
		{
			var panel = new UltraStatusPanel(key) { Style = style };
			Add(panel);
			return panel;
		}

		public void AddRange(UltraStatusPanel[] panels) => base.AddRange(panels);
	}

	public class PanelEventArgs : EventArgs
	{
		public PanelEventArgs(UltraStatusPanel panel) { Panel = panel; }
		public UltraStatusPanel Panel { get; }
	}

	public class PanelClickEventArgs : PanelEventArgs
	{
		public PanelClickEventArgs(UltraStatusPanel panel, MouseButtons button) : base(panel) { Button = button; }
		public MouseButtons Button { get; }
	}

	public delegate void PanelEventHandler(object sender, PanelEventArgs e);
	public delegate void PanelClickEventHandler(object sender, PanelClickEventArgs e);

	/// <summary>A bar of panels side by side: text, buttons (ButtonClick), progress bars and hosted controls; spring panels share the free width.</summary>
	public class UltraStatusBar : UltraControlBase
	{
		private int updateCount;

		public UltraStatusBar()
		{
			Panels = new StatusPanelsCollection(this);
			Dock = DockStyle.Bottom;
			Height = 23;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
		}

		public StatusPanelsCollection Panels { get; }
		/// <summary>
		/// SizeGripVisible is only stored here and no grip is ever drawn, unlike the Infragistics
		/// status bar, which can show a size grip at its corner.
		/// </summary>
		public DefaultableBoolean SizeGripVisible { get; set; }
		public bool WrapText { get; set; }
		public new DefaultableBoolean UseOsThemes { get; set; }
		public int InterPanelSpacing { get; set; } = 2;
		public Size ScaledImageSize { get; set; }
		public ScaleImage ScaleImages { get; set; }
		public UIElementBorderStyle BorderStylePanel { get; set; }

		public event PanelEventHandler ButtonClick;
		public event PanelClickEventHandler PanelClick;
		public event PanelEventHandler PanelDoubleClick;

		public void BeginUpdate() => updateCount++;

		public void EndUpdate()
		{
			if (updateCount > 0 && --updateCount == 0)
				LayoutPanels();
		}

		/// <summary>Bounds of a panel: fixed and automatic widths first, spring panels share what is left.</summary>
		public Rectangle PanelBounds(UltraStatusPanel panel)
		{
			var visible = Panels.Where(p => p.Visible).ToList();
			int fixedWidth = visible.Where(p => p.SizingMode != PanelSizingMode.Spring).Sum(p => Math.Max(p.MinWidth, AutoWidth(p)));
			int springs = visible.Count(p => p.SizingMode == PanelSizingMode.Spring);
			int free = Math.Max(0, ClientSize.Width - fixedWidth - InterPanelSpacing * Math.Max(0, visible.Count - 1));
			int x = 0;
			foreach (var p in visible)
			{
				int w = p.SizingMode == PanelSizingMode.Spring ? Math.Max(p.MinWidth, springs == 0 ? 0 : free / springs) : Math.Max(p.MinWidth, AutoWidth(p));
				if (p == panel)
					return new Rectangle(x, 0, w, ClientSize.Height);
				x += w + InterPanelSpacing;
			}
			return Rectangle.Empty;
		}

		private int AutoWidth(UltraStatusPanel panel) => panel.SizingMode == PanelSizingMode.Automatic && panel.Style != PanelStyle.ControlContainer && panel.Style != PanelStyle.Progress ? TextRenderer.MeasureText(panel.Text ?? string.Empty, Font).Width + 10 : panel.Width;

		internal void UpdatePanel(UltraStatusPanel panel)
		{
			if (updateCount == 0)
				Invalidate(PanelBounds(panel));
		}

		internal void LayoutPanels()
		{
			if (updateCount > 0)
				return;
			foreach (var panel in Panels)
			{
				var control = panel.Control;
				if (control == null || (panel.Style != PanelStyle.ControlContainer && panel.Style != PanelStyle.Default))
					continue;
				if (control.Parent != this)
					Controls.Add(control);
				control.Visible = panel.Visible;
				var bounds = PanelBounds(panel);
				bounds.Inflate(-1, -1);
				control.Bounds = bounds;
			}
			Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutPanels();
		}

		/// <summary>
		/// Date, Time, KeyState and Marquee panels are painted like plain text panels from their
		/// Text in this stub, so they stay blank unless Text is set. The Infragistics status bar
		/// fills these panels itself from the clock, the keyboard state or scrolling text.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var back = Appearance.BackColor.IsEmpty ? SystemColors.Control : Appearance.BackColor;
			using (var brush = new SolidBrush(back))
				e.Graphics.FillRectangle(brush, ClientRectangle);
			if (!string.IsNullOrEmpty(Text) && Panels.Count == 0)
				TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			foreach (var panel in Panels.Where(p => p.Visible))
			{
				var rect = PanelBounds(panel);
				if (panel.Style == PanelStyle.Progress)
				{
					var info = panel.ProgressBarInfo;
					var inner = Rectangle.Inflate(rect, -2, -3);
					int width = info.Maximum == info.Minimum ? 0 : (int)(inner.Width * (double)(info.Value - info.Minimum) / (info.Maximum - info.Minimum));
					ControlPaint.DrawBorder(e.Graphics, inner, SystemColors.ControlDark, ButtonBorderStyle.Solid);
					using (var fill = new SolidBrush(info.FillAppearance.BackColor.IsEmpty ? SystemColors.Highlight : info.FillAppearance.BackColor))
						e.Graphics.FillRectangle(fill, new Rectangle(inner.X + 1, inner.Y + 1, Math.Max(0, width - 2), inner.Height - 2));
					if (info.ShowLabel)
					{
						int percent = info.Maximum == info.Minimum ? 0 : (int)Math.Round(100.0 * (info.Value - info.Minimum) / (info.Maximum - info.Minimum));
						TextRenderer.DrawText(e.Graphics, info.Label ?? percent + "%", Font, inner, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
					}
					continue;
				}
				if (panel.Style == PanelStyle.Button || panel.Style == PanelStyle.StateButton)
					ControlPaint.DrawButton(e.Graphics, rect, panel.Checked ? ButtonState.Pushed : ButtonState.Normal);
				var image = panel.Appearance.Image as Image;
				var textRect = rect;
				if (image != null)
				{
					e.Graphics.DrawImage(image, rect.X + 2, rect.Y + (rect.Height - image.Height) / 2, image.Width, image.Height);
					textRect = Rectangle.FromLTRB(rect.X + image.Width + 4, rect.Y, rect.Right, rect.Bottom);
				}
				var fore = panel.Appearance.ForeColor.IsEmpty ? ForeColor : panel.Appearance.ForeColor;
				TextRenderer.DrawText(e.Graphics, panel.Text ?? string.Empty, Font, textRect, panel.Enabled ? fore : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			}
		}

		private UltraStatusPanel PanelAt(Point point) => Panels.FirstOrDefault(p => p.Visible && PanelBounds(p).Contains(point));

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			var panel = PanelAt(e.Location);
			if (panel == null || !panel.Enabled)
				return;
			PanelClick?.Invoke(this, new PanelClickEventArgs(panel, e.Button));
			if (panel.Style == PanelStyle.StateButton)
				panel.Checked = !panel.Checked;
			if (panel.Style == PanelStyle.Button || panel.Style == PanelStyle.StateButton)
				ButtonClick?.Invoke(this, new PanelEventArgs(panel));
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			var panel = PanelAt(e.Location);
			if (panel != null)
				PanelDoubleClick?.Invoke(this, new PanelEventArgs(panel));
		}
	}
}
