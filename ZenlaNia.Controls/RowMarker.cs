/*
 * Three small display controls. RowMarker fills its client area with the Dark colour of its
 * ColorScheme when checked, and with BackColor when not. ActivityIndicator draws twelve spokes
 * that a timer animates; Running, AnimationEnabled, IsRunning, Start and Stop all read or set that
 * timer's Enabled flag. WebBrowserEx only turns off script error dialogs.
 */
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraActivityIndicator;
using Appearance = Infragistics.Win.Appearance;
using System.Windows.Forms;
using ZenlaNia.Drawing;

namespace ZenlaNia.Controls
{
	/// <summary>Narrow coloured bar that marks a row of a list; it is painted in the dark colour of its scheme.</summary>
	public class RowMarker : Control
	{
		public RowMarker()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			Size = new Size(4, 20);
			TabStop = false;
		}

		ColorScheme _colorScheme = ColorSchemes.Default;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorScheme ColorScheme
		{
			get { return _colorScheme; }
			// A null scheme falls back to the default one, so OnPaint can always read its Dark
			// colour. The setter repaints on every assignment.
			set { _colorScheme = value ?? ColorSchemes.Default; Invalidate(); }
		}

		bool _checked;

		/// <summary>A checked marker is painted; an unchecked one shows the back colour.</summary>
		[DefaultValue(false)]
		public bool Checked
		{
			get { return _checked; }
			set { _checked = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!_checked)
			{
				using (var back = new SolidBrush(BackColor)) e.Graphics.FillRectangle(back, ClientRectangle);
				return;
			}
			using (var brush = new SolidBrush(_colorScheme.Dark)) e.Graphics.FillRectangle(brush, ClientRectangle);
		}
	}

	/// <summary>Small spinning wheel that shows that work is going on while it is <see cref="Running"/>.</summary>
	public class ActivityIndicator : Control
	{
		/// <summary>
		/// Each tick moves _step through 0 to 11 and repaints, so the highlight goes once round the
		/// wheel in 12 × 80 = 960 ms.
		/// </summary>
		readonly Timer _timer = new Timer { Interval = 80 };
		int _step;

		public ActivityIndicator()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);
			Size = new Size(24, 24);
			_timer.Tick += (sender, e) => { _step = (_step + 1) % 12; Invalidate(); };
		}

		[DefaultValue(false)]
		public bool Running
		{
			get { return _timer.Enabled; }
			// Running has no field of its own; it is the timer's Enabled flag. Repainting after a
			// stop clears the spokes.
			set { _timer.Enabled = value; Invalidate(); }
		}

		/// <summary>The same as <see cref="Running"/>, as the program's designers name it.</summary>
		[DefaultValue(false)]
		public bool AnimationEnabled
		{
			get { return Running; }
			set { Running = value; }
		}

		public Appearance Appearance { get; set; } = new Appearance();

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsRunning
		{
			get { return Running; }
			set { Running = value; }
		}

		public UIElementBorderStyle BorderStyle { get; set; }

		public MarqueeAnimationStyle MarqueeAnimationStyle { get; set; }

		/// <summary>Colour of the moving marks (its BackColor); empty means the fore colour.</summary>
		public Appearance MarqueeFillAppearance { get; set; } = new Appearance();

		public DefaultableBoolean UseFlatMode { get; set; }

		public void ChangeColorScheme(ColorScheme colorScheme)
		{
			// The spokes use this colour; OnPaint falls back to ForeColor only while it is empty.
			MarqueeFillAppearance.BackColor = colorScheme.Dark;
			Invalidate();
		}

		public void Start()
		{
			Running = true;
		}

		public void Stop()
		{
			Running = false;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!Appearance.BackColor.IsEmpty)
				using (var brush = new SolidBrush(Appearance.BackColor)) e.Graphics.FillRectangle(brush, ClientRectangle);
			// None and Default draw no frame; every other style draws a one-pixel solid
			// ControlDark frame.
			if (BorderStyle != UIElementBorderStyle.None && BorderStyle != UIElementBorderStyle.Default)
				ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
			if (!Running) return;
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			var center = new PointF(Width / 2f, Height / 2f);
			// Each spoke runs from half the radius out to the radius. For the default 24 × 24 size
			// the radius is 10, so a spoke spans 5 to 10 pixels from the centre.
			var radius = System.Math.Min(Width, Height) / 2f - 2;
			for (var i = 0; i < 12; i++)
			{
				// Spoke i sits i × 30 degrees clockwise from the top. The angle −90° points up
				// because screen y grows downward.
				var angle = (i * 30 - 90) * System.Math.PI / 180;
				// Opacity depends on k = (i − _step + 12) % 12 and is 40 + 215·k/11 in integer
				// arithmetic. Spoke _step is faintest (40) and spoke _step − 1 is fully opaque
				// (255); for k = 5 the value is 40 + 1075/11 = 137.
				var alpha = 40 + 215 * ((i - _step + 12) % 12) / 11;
				using (var pen = new Pen(Color.FromArgb(alpha, MarqueeFillAppearance.BackColor.IsEmpty ? ForeColor : MarqueeFillAppearance.BackColor), 2f))
					e.Graphics.DrawLine(pen, center.X + (float)System.Math.Cos(angle) * radius / 2, center.Y + (float)System.Math.Sin(angle) * radius / 2, center.X + (float)System.Math.Cos(angle) * radius, center.Y + (float)System.Math.Sin(angle) * radius);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The control owns its timer, so disposing the control also disposes the timer.
			if (disposing) _timer.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>Web browser for the program's help and preview pages; script errors are not shown as dialogs.</summary>
	public class WebBrowserEx : WebBrowser
	{
		public WebBrowserEx()
		{
			ScriptErrorsSuppressed = true;
		}
	}
}
