/*
 * Panel that paints a rounded background in BackColor, an optional rounded header band in
 * ForeColor and a rounded border in BorderColor. The outline paths are built lazily on first use
 * and cached. Resizing or changing ArcDiameter disposes all of them, and changing HeaderHeight
 * disposes only the header path, so the next paint rebuilds them from current sizes. The colour
 * setters update the cached brushes and pen in place and repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenlaNia.Installer.Controls
{
	public class RoundedCornerPanel : Panel
	{
		#region Constructors

		public RoundedCornerPanel()
		{
			SetStyle(ControlStyles.ContainerControl | ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer, true);

			// The brushes start from the inherited colours; the overridden colour setters keep
			// them in sync afterwards.
			_backgroundBrush = new SolidBrush(base.BackColor);
			_foregroundBrush = new SolidBrush(base.ForeColor);
			_borderPen = new Pen(Color.Black);
		}

		#endregion

		#region Methods

		protected override void OnResize(EventArgs eventargs)
		{
			// Every cached path depends on Width and Height, so each is dropped here and rebuilt
			// on the next paint.
			if (_backgroundPath != null)
			{
				_backgroundPath.Dispose();
				_backgroundPath = null;
			}

			if (_borderPath != null)
			{
				_borderPath.Dispose();
				_borderPath = null;
			}

			if (_clippingPath != null)
			{
				_clippingPath.Dispose();
				_clippingPath = null;
			}

			if (_headerPath != null)
			{
				_headerPath.Dispose();
				_headerPath = null;
			}

			base.OnResize(eventargs);
			Invalidate();
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);

			pevent.Graphics.FillPath(_backgroundBrush, BackgroundPath);
			// The header is painted only when HeaderHeight is positive, so the default of -1 shows
			// none.
			if (_headerHeight > 0)
			{
				pevent.Graphics.FillPath(_foregroundBrush, HeaderPath);
			}

			// Anti-aliasing is switched on only after the fills, so the border line is smoothed
			// but the fills were drawn before the switch.
			pevent.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			pevent.Graphics.DrawPath(_borderPen, BorderPath);
		}

		#endregion
		#region Properties

		[System.ComponentModel.DefaultValue(5)]
		public int ArcDiameter
		{
			get { return _arcDiameter; }
			set
			{
				if (value != _arcDiameter)
				{
					_arcDiameter = value;

					// All four paths use the arc size, so each one is disposed.
					if (_backgroundPath != null)
					{
						_backgroundPath.Dispose();
						_backgroundPath = null;
					}

					if (_borderPath != null)
					{
						_borderPath.Dispose();
						_borderPath = null;
					}

					if (_clippingPath != null)
					{
						_clippingPath.Dispose();
						_clippingPath = null;
					}

					if (_headerPath != null)
					{
						_headerPath.Dispose();
						_headerPath = null;
					}

					Invalidate();
				}
			}
		}

		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				if (value != base.BackColor)
				{
					base.BackColor = value;
					_backgroundBrush.Color = base.BackColor;
					Invalidate();
				}
			}
		}

		private GraphicsPath BackgroundPath
		{
			get
			{
				if (_backgroundPath == null)
				{
					_backgroundPath = new GraphicsPath();

					// The arcs sit in the four corners, going clockwise from the top-left. The -1
					// keeps the right and bottom arcs inside the last pixel: with Width 100 and
					// ArcDiameter 5, the top-right arc spans x 94 to 99.
					var arc = new Rectangle(0, 0, ArcDiameter, ArcDiameter);

					_backgroundPath.AddArc(arc, 180, 90);

					arc.Location = new Point(Width - ArcDiameter - 1, 0);
					_backgroundPath.AddArc(arc, -90, 90);

					arc.Location = new Point(Width - ArcDiameter - 1, Height - ArcDiameter - 1);
					_backgroundPath.AddArc(arc, 0, 90);

					arc.Location = new Point(0, Height - ArcDiameter - 1);
					_backgroundPath.AddArc(arc, 90, 90);

					// CloseAllFigures joins the bottom-left arc back to the top-left one, which
					// adds the left edge.
					_backgroundPath.CloseAllFigures();
				}

				return _backgroundPath;
			}
		}

		private GraphicsPath BorderPath
		{
			get
			{
				if (_borderPath == null)
				{
					// Same geometry as BackgroundPath, kept as a separate cached path.
					_borderPath = new GraphicsPath();

					var arc = new Rectangle(0, 0, ArcDiameter, ArcDiameter);

					_borderPath.AddArc(arc, 180, 90);

					arc.Location = new Point(Width - ArcDiameter - 1, 0);
					_borderPath.AddArc(arc, -90, 90);

					arc.Location = new Point(Width - ArcDiameter - 1, Height - ArcDiameter - 1);
					_borderPath.AddArc(arc, 0, 90);

					arc.Location = new Point(0, Height - ArcDiameter - 1);
					_borderPath.AddArc(arc, 90, 90);

					_borderPath.CloseAllFigures();
				}

				return _borderPath;
			}
		}

		private GraphicsPath ClippingPath
		{
			get
			{
				if (_clippingPath == null)
				{
					// Same geometry again, cached on its own.
					_clippingPath = new GraphicsPath();

					var arc = new Rectangle(0, 0, ArcDiameter, ArcDiameter);

					_clippingPath.AddArc(arc, 180, 90);

					arc.Location = new Point(Width - ArcDiameter - 1, 0);
					_clippingPath.AddArc(arc, -90, 90);

					arc.Location = new Point(Width - ArcDiameter - 1, Height - ArcDiameter - 1);
					_clippingPath.AddArc(arc, 0, 90);

					arc.Location = new Point(0, Height - ArcDiameter - 1);
					_clippingPath.AddArc(arc, 90, 90);

					_clippingPath.CloseAllFigures();
				}

				return _clippingPath;
			}
		}

		[System.ComponentModel.DefaultValue(typeof(Color), "Black")]
		public Color BorderColor
		{
			get { return _borderPen.Color; }
			set
			{
				if (value != _borderPen.Color)
				{
					_borderPen.Color = value;
					Invalidate();
				}
			}
		}

		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				if (value != base.ForeColor)
				{
					base.ForeColor = value;
					// ForeColor also fills the header band.
					_foregroundBrush.Color = base.ForeColor;
					Invalidate();
				}
			}
		}

		[System.ComponentModel.DefaultValue(-1)]
		public int HeaderHeight
		{
			get { return _headerHeight; }
			set
			{
				if (value != _headerHeight)
				{
					_headerHeight = value;

					// Only the header path depends on HeaderHeight.
					if (_headerPath != null)
					{
						_headerPath.Dispose();
						_headerPath = null;
					}

					Invalidate();
				}
			}
		}

		private GraphicsPath HeaderPath
		{
			get
			{
				if (_headerPath == null)
				{
					_headerPath = new GraphicsPath();

					var arc = new Rectangle(0, 0, ArcDiameter, ArcDiameter);

					_headerPath.AddArc(arc, 180, 90);

					arc.Location = new Point(Width - ArcDiameter - 1, 0);
					_headerPath.AddArc(arc, -90, 90);

					// The lower corners are placed so the header's bottom edge lies at y =
					// HeaderHeight. With HeaderHeight 20 and ArcDiameter 5 they start at y 15;
					// unlike the outer paths, no -1 is applied.
					arc.Location = new Point(Width - ArcDiameter - 1, HeaderHeight - ArcDiameter);
					_headerPath.AddArc(arc, 0, 90);

					arc.Location = new Point(0, HeaderHeight - ArcDiameter);
					_headerPath.AddArc(arc, 90, 90);

					_headerPath.CloseAllFigures();
				}

				return _headerPath;
			}
		}

		/// <summary>
		/// Always true here and hidden from the designer; derived classes may override it.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual bool RegisterChildControls
		{
			get { return true; }
		}

		#endregion
		#region Fields

		private SolidBrush _backgroundBrush;
		private Pen _borderPen;
		private int _arcDiameter = 5;
		/// <summary>
		/// -1 means no header.
		/// </summary>
		private int _headerHeight = -1;
		private GraphicsPath _backgroundPath;
		private GraphicsPath _borderPath;
		private GraphicsPath _clippingPath;
		private SolidBrush _foregroundBrush;
		private GraphicsPath _headerPath;

		#endregion
	}
}
