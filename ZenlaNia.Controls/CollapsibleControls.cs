using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using ZenlaNia.Drawing;
using Appearance = Infragistics.Win.Appearance;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// A pane of the main window that can be collapsed to a narrow strip: collapsed, its controls are hidden and
	/// the strip shows <see cref="CollapsedText"/> from top to bottom. Made narrower than
	/// <see cref="CollapseThreshold"/>, it collapses.
	/// </summary>
	public class CollapsiblePanel : Panel
	{
		bool _isCollapsed;
		string _collapsedText;
		ColorScheme _colorScheme = ColorSchemes.Default;

		public CollapsiblePanel()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		/// <summary>Width below which the panel collapses; 0 never collapses it by size.</summary>
		[DefaultValue(0)]
		public int CollapseThreshold { get; set; }

		[DefaultValue(null)]
		public string CollapsedText
		{
			get { return _collapsedText; }
			set { _collapsedText = value; Invalidate(); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorScheme ColorScheme
		{
			get { return _colorScheme; }
			set { _colorScheme = value ?? ColorSchemes.Default; BackColor = _colorScheme.Light; Invalidate(); }
		}

		[DefaultValue(false)]
		public bool IsCollapsed
		{
			get { return _isCollapsed; }
			set
			{
				if (_isCollapsed == value) return;
				if (value && Width > CollapseThreshold) PreferredWidth = Width;
				_isCollapsed = value;
				foreach (Control control in Controls) control.Visible = !value;
				Invalidate();
			}
		}

		/// <summary>The width the panel had before it collapsed, which it is given back on expanding.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int PreferredWidth { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!_isCollapsed || string.IsNullOrEmpty(_collapsedText)) return;

			var state = e.Graphics.Save();
			e.Graphics.TranslateTransform(ClientSize.Width, 0);
			e.Graphics.RotateTransform(90);
			TextRenderer.DrawText(e.Graphics, _collapsedText, Font, new Rectangle(8, 0, ClientSize.Height - 16, ClientSize.Width), _colorScheme.DarkDark, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			e.Graphics.Restore(state);
		}

		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			if (!_isCollapsed && CollapseThreshold > 0 && Width < CollapseThreshold && Visible) IsCollapsed = true;
			else if (!_isCollapsed) PreferredWidth = Width;
		}
	}

	/// <summary>
	/// A splitter with a small button in its middle that collapses or expands the pane beside it
	/// (<see cref="IsCollapsed"/>). The button is drawn in the colours of the colour scheme.
	/// </summary>
	public class CollapsibleSplitter : Splitter
	{
		bool _isCollapsed;
		bool _isMouseOverCollapseButton;
		ColorScheme _colorScheme = ColorSchemes.Default;

		public CollapsibleSplitter()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorScheme ColorScheme
		{
			get { return _colorScheme; }
			set { _colorScheme = value ?? ColorSchemes.Default; BackColor = _colorScheme.Light; Invalidate(); }
		}

		/// <summary>Whether the pane beside the splitter is collapsed; the button's arrow points the other way then.</summary>
		[DefaultValue(false)]
		public bool IsCollapsed
		{
			get { return _isCollapsed; }
			set { _isCollapsed = value; Invalidate(); }
		}

		[Browsable(false)]
		public bool IsMouseOverCollapseButton => _isMouseOverCollapseButton;

		Rectangle CollapseButtonBounds
		{
			get
			{
				var length = Math.Min(60, Math.Max(0, Height - Padding.Vertical));
				return new Rectangle(0, Padding.Top + (Height - Padding.Vertical - length) / 2, Width, length);
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			_isMouseOverCollapseButton = false;
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			var over = CollapseButtonBounds.Contains(e.Location);
			if (over == _isMouseOverCollapseButton) return;
			_isMouseOverCollapseButton = over;
			Cursor = over ? Cursors.Hand : Cursors.VSplit;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (var brush = new SolidBrush(BackColor)) e.Graphics.FillRectangle(brush, ClientRectangle);

			var button = CollapseButtonBounds;
			if (button.Height <= 0 || button.Width <= 0) return;
			using (var brush = new SolidBrush(_isMouseOverCollapseButton ? _colorScheme.Dark : _colorScheme.Middle)) e.Graphics.FillRectangle(brush, button);

			// The arrow points to where the pane goes: left when it collapses, right when it expands.
			var middleY = button.Top + button.Height / 2;
			var left = button.Left + 1;
			var right = button.Right - 2;
			var arrow = (Dock == DockStyle.Right) != _isCollapsed
				? new[] { new Point(right, middleY - 3), new Point(left, middleY), new Point(right, middleY + 3) }
				: new[] { new Point(left, middleY - 3), new Point(right, middleY), new Point(left, middleY + 3) };
			using (var brush = new SolidBrush(_colorScheme.DarkDark)) e.Graphics.FillPolygon(brush, arrow);
		}
	}

	/// <summary>A set of option buttons, one of which is checked; its value is the data value of the checked item.</summary>
	public class OptionSet : UltraOptionSet
	{
	}

	/// <summary>A toolbars manager for a single toolbar of a pane (the workspace buttons of the main window).</summary>
	public class ToolbarsManagerSimple : ToolbarsManager
	{
		public ToolbarsManagerSimple()
		{
		}

		public ToolbarsManagerSimple(IContainer container) : base(container)
		{
		}
	}

	/// <summary>An editor that shows a control (a task state) in a grid cell.</summary>
	public class ControlContainerEditor : Infragistics.Win.ControlContainerEditor
	{
	}

	/// <summary>
	/// The program's desktop alerts: small windows at the screen's edge that close by themselves. Alerts are
	/// known by their key, so one of a kind is open at a time.
	/// </summary>
	public class DesktopAlert : UltraDesktopAlert
	{
		readonly List<UltraDesktopAlertWindowInfo> _windows = new List<UltraDesktopAlertWindowInfo>();

		public DesktopAlert()
		{
		}

		public DesktopAlert(IContainer container) : base(container)
		{
		}

		public Appearance FooterTextHotTrackAppearance { get; set; } = new Appearance();

		public Appearance GripAreaAppearance { get; set; } = new Appearance();

		public DefaultableBoolean TreatCaptionAsLink { get; set; }

		public DefaultableBoolean TreatFooterTextAsLink { get; set; }

		public DefaultableBoolean TreatTextAsLink { get; set; }

		public void Close(string key)
		{
			foreach (var window in _windows.Where(window => window.Key == key).ToList())
			{
				window.Close();
				_windows.Remove(window);
			}
		}

		public bool IsOpen(string key) => _windows.Any(window => window.Key == key && window.IsOpen);

		/// <summary>Shows the alert; link settings it leaves at Default are taken from the alert component.</summary>
		public new UltraDesktopAlertWindowInfo Show(UltraDesktopAlertShowWindowInfo info)
		{
			if (info.TreatCaptionAsLink == DefaultableBoolean.Default) info.TreatCaptionAsLink = TreatCaptionAsLink;
			if (info.TreatTextAsLink == DefaultableBoolean.Default) info.TreatTextAsLink = TreatTextAsLink;
			if (info.TreatFooterTextAsLink == DefaultableBoolean.Default) info.TreatFooterTextAsLink = TreatFooterTextAsLink;

			_windows.RemoveAll(window => !window.IsOpen);
			var windowInfo = base.Show(info);
			_windows.Add(windowInfo);
			return windowInfo;
		}

		public new UltraDesktopAlertWindowInfo Show(string caption, string text) => Show(new UltraDesktopAlertShowWindowInfo(caption, text));
	}

	/// <summary>Stars for a rating from 0 to <see cref="Maximum"/>; clicking a star sets the rating, clicking it again clears it.</summary>
	public class RatingEditor : Control
	{
		short _value;

		public RatingEditor()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);
			Size = new Size(80, 16);
		}

		[DefaultValue((short)5)]
		public short Maximum { get; set; } = 5;

		[DefaultValue((short)0)]
		public short Value
		{
			get { return _value; }
			set
			{
				value = Math.Max((short)0, Math.Min(Maximum, value));
				if (_value == value) return;
				_value = value;
				Invalidate();
				ValueChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public event EventHandler ValueChanged;

		int StarWidth => Math.Max(1, Width / Math.Max((short)1, Maximum));

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (!Enabled || e.Button != MouseButtons.Left) return;
			var star = (short)Math.Min(Maximum, e.X / StarWidth + 1);
			Value = star == _value ? (short)0 : star;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			for (var i = 0; i < Maximum; i++)
			{
				var bounds = new RectangleF(i * StarWidth + 1, 1, StarWidth - 2, Height - 2);
				var size = Math.Min(bounds.Width, bounds.Height);
				var center = new PointF(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
				var points = Enumerable.Range(0, 10).Select(k =>
				{
					var radius = k % 2 == 0 ? size / 2 : size / 5;
					var angle = Math.PI / 5 * k - Math.PI / 2;
					return new PointF(center.X + (float)(radius * Math.Cos(angle)), center.Y + (float)(radius * Math.Sin(angle)));
				}).ToArray();
				using (var brush = new SolidBrush(i < _value ? (Enabled ? Color.Goldenrod : SystemColors.GrayText) : SystemColors.ControlLight)) e.Graphics.FillPolygon(brush, points);
				using (var pen = new Pen(SystemColors.ControlDark)) e.Graphics.DrawPolygon(pen, points);
			}
		}
	}

	/// <summary>A small animation showing that background tasks are running (a spinning wheel).</summary>
	public class BackgroundTaskRunningAnimation : ActivityIndicator
	{
		public BackgroundTaskRunningAnimation()
		{
			Size = new Size(16, 16);
			Running = true;
		}
	}
}
