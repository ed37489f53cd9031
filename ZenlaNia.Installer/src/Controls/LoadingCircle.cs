/*
 * Draws a ring of round-capped spokes between the inner and outer radius, and moves a progress
 * index on each timer tick. The index marks the brightest spoke; each paint fades the others by
 * their distance behind it, and with the timer off all spokes get one faint alpha. Active starts
 * or stops the timer, and visual setters invalidate.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenlaNia.Installer.Controls
{
	/// <summary>
	/// Spinner of NumberSpoke spokes between the inner and outer radius. While Active, the bright
	/// spoke moves on every RotationSpeed milliseconds and the others fade behind it.
	/// </summary>
	public class LoadingCircle : Control
	{
		#region Enums

		public enum StylePresets
		{
			Custom,
			Firefox
		}

		#endregion

		#region Constructors

		public LoadingCircle()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			_timer.Tick += (sender, e) =>
			{
				// Wraps the bright spoke back to 0: with 10 spokes, 9 is followed by 0.
				_progressValue = (_progressValue + 1) % _numberSpoke;
				Invalidate();
			};
		}

		#endregion

		#region Properties

		public bool Active
		{
			get { return _timer.Enabled; }
			set { _timer.Enabled = value; Invalidate(); }
		}

		public Color Color
		{
			get { return _color; }
			set { _color = value; Invalidate(); }
		}

		public int InnerCircleRadius
		{
			get { return _innerCircleRadius; }
			set { _innerCircleRadius = value; Invalidate(); }
		}

		public int NumberSpoke
		{
			get { return _numberSpoke; }
			// Kept at 1 or more because the spoke count is a divisor in the tick and in the paint.
			set { _numberSpoke = Math.Max(1, value); Invalidate(); }
		}

		public int OuterCircleRadius
		{
			get { return _outerCircleRadius; }
			set { _outerCircleRadius = value; Invalidate(); }
		}

		public int RotationSpeed
		{
			get { return _timer.Interval; }
			// Timer.Interval must be positive, so values below 1 become 1; no repaint, since speed
			// doesn't change the picture.
			set { _timer.Interval = Math.Max(1, value); }
		}

		public int SpokeThickness
		{
			get { return _spokeThickness; }
			set { _spokeThickness = value; Invalidate(); }
		}

		/// <summary>
		/// Firefox sets the nine short, thick spokes of that browser's spinner; Custom keeps the
		/// values set one by one.
		/// </summary>
		public StylePresets StylePreset
		{
			get { return _stylePreset; }
			set
			{
				_stylePreset = value;
				if (value == StylePresets.Firefox)
				{
					// Fields are written directly and other values stay as they were; choosing
					// Custom changes no field.
					_numberSpoke = 9;
					_spokeThickness = 4;
					_innerCircleRadius = 6;
					_outerCircleRadius = 7;
				}
				Invalidate();
			}
		}

		#endregion

		#region Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_timer.Dispose();
			base.Dispose(disposing);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
			var center = new PointF(Width / 2f, Height / 2f);

			for (int i = 0; i < _numberSpoke; i++)
			{
				// The spoke at _progressValue is full colour; each one before it is paler.
				int age = (_progressValue - i + _numberSpoke) % _numberSpoke;
				// Alpha falls linearly with age: with 10 spokes age 0 is 255, age 1 is 235 and age
				// 9 is 255 - 180 = 75; a stopped spinner draws every spoke at 80.
				int alpha = Active ? 255 - age * 200 / _numberSpoke : 80;
				// Spoke 0 points right and, since screen Y grows downward, later spokes follow
				// clockwise.
				double angle = 2 * Math.PI * i / _numberSpoke;
				var inner = new PointF(center.X + _innerCircleRadius * (float)Math.Cos(angle), center.Y + _innerCircleRadius * (float)Math.Sin(angle));
				var outer = new PointF(center.X + _outerCircleRadius * (float)Math.Cos(angle), center.Y + _outerCircleRadius * (float)Math.Sin(angle));

				using (var pen = new Pen(Color.FromArgb(alpha, _color), _spokeThickness))
				{
					pen.StartCap = LineCap.Round;
					pen.EndCap = LineCap.Round;
					e.Graphics.DrawLine(pen, inner, outer);
				}
			}
			base.OnPaint(e);
		}

		#endregion

		#region Fields

		private Color _color = Color.DarkGray;
		private int _innerCircleRadius = 8;
		private int _numberSpoke = 10;
		private int _outerCircleRadius = 10;
		private int _progressValue;
		private int _spokeThickness = 4;
		private StylePresets _stylePreset = StylePresets.Custom;
		private readonly Timer _timer = new Timer { Interval = 80 };

		#endregion
	}
}
