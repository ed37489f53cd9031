using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Controls
{
	/// <summary>Panel that draws a one-pixel frame in <see cref="BorderColor"/> inside its edges.</summary>
	public class PanelWithBorder : Panel
	{
		public PanelWithBorder()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			Padding = new Padding(1);
		}

		public Color BorderColor { get; set; } = SystemColors.ControlDark;

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (var pen = new Pen(BorderColor)) e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
		}
	}

	/// <summary>Panel at the bottom of a dialog that lines its buttons up from the right.</summary>
	public class ButtonPanel : FlowLayoutPanel
	{
		public ButtonPanel()
		{
			FlowDirection = FlowDirection.RightToLeft;
			WrapContents = false;
		}
	}

	/// <summary>Split container whose splitter does not keep the focus after it was dragged.</summary>
	public class SplitContainerEx : SplitContainer
	{
		/// <summary>Moves the splitter, kept within the panels' minimum sizes.</summary>
		public void SetSplitterDistance(int splitterDistance)
		{
			var length = Orientation == Orientation.Vertical ? Width : Height;
			var maximum = length - Panel2MinSize - SplitterWidth;
			if (maximum < Panel1MinSize) return;
			SplitterDistance = System.Math.Max(Panel1MinSize, System.Math.Min(maximum, splitterDistance));
		}

		/// <summary>Colour of the splitter bar (the container's own background, which the panels cover).</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Color SplitterColor
		{
			get { return BackColor; }
			set { BackColor = value; }
		}

		ZenlaNia.Drawing.ColorScheme _colorScheme = ZenlaNia.Drawing.ColorSchemes.Default;

		/// <summary>The splitter is painted in the light colour of the scheme.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ZenlaNia.Drawing.ColorScheme ColorScheme
		{
			get { return _colorScheme; }
			set
			{
				_colorScheme = value ?? ZenlaNia.Drawing.ColorSchemes.Default;
				BackColor = _colorScheme.Light;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (Focused && Parent != null) Parent.SelectNextControl(this, true, true, true, true);
		}
	}

	/// <summary>Progress bar that paints its bar in <see cref="BarColor"/> instead of the system colour.</summary>
	public class DotNetProgressBarWithColor : System.Windows.Forms.ProgressBar
	{
		public DotNetProgressBarWithColor()
		{
		}

		Color _barColor = SystemColors.Highlight;

		public Color BarColor
		{
			get { return _barColor; }
			set
			{
				_barColor = value;
				ForeColor = value;
				Invalidate();
			}
		}
	}
}

namespace ZenlaNia.Controls
{
	/// <summary>Small flat button with an image that opens a menu or runs a command when clicked.</summary>
	public class MenuButton3 : System.Windows.Forms.Button
	{
		public MenuButton3()
		{
			FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			FlatAppearance.BorderSize = 0;
			TabStop = false;
			UseVisualStyleBackColor = true;
		}
	}
}
