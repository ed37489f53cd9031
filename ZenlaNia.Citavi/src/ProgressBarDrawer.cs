using System.Drawing;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Draws a bordered bar at a fixed position. The default fill brush is created once per
	/// instance.
	/// </summary>
	public class ProgressBarDrawer
	{
		public int Height { get; set; } = 25;
		public Pen BorderPen { get; set; } = Pens.Gray;
		public Brush FillBrush { get; set; } = new SolidBrush(Color.FromArgb(19,174,42));
		public int Width { get; set; }
		public int X { get; set; }
		public int Y { get; set; }
		public Font TextFont { get; set;} = Environment.DefaultFont;
		public Brush TextBrush { get; set;} = KnownBrushes.FontBlack;
		public string Text { get; set; }

		//-------------------------------------------------------------------------------------
		// Constructor
		/// <summary>
		/// Creates a new Instance of the ProgressBarDrawer class.
		/// </summary>
		public ProgressBarDrawer(int width, int height, int x, int y, string text = null)
		{
			Width = width;
			Height = height;
			X = x;
			Y = y;
			Text = text;
		}

		//-------------------------------------------------------------------------------------
		// Methods
		/// <summary>
		/// This method paints the Progressbar into the given graphics and uses the percentage for the status.
		/// </summary>
		/// <param name="g">The Graphics.</param>
		/// <param name="percentage">The percentage (0-100).</param>
		public void Paint(Graphics g, int percentage)
		{
			Rectangle rectangle = new Rectangle(
				X,
				Y,
				Width,
				Height
				);
			g.DrawRectangle(
				BorderPen,
				rectangle
				);

			// The 1-pixel border leaves Width - 1 for the fill. For example, Width 201 at 50
			// percent gives floor(2.0 * 50) = 100 pixels.
			int fillwidth = (int)System.Math.Floor((double)((Width - 1) / 100.0) * percentage);
			
			// Offset by one pixel so the fill starts inside the border.
			rectangle = new Rectangle(
				X + 1,
				Y + 1,
				fillwidth,
				Height - 1
				);
			g.FillRectangle(
				FillBrush,
				rectangle
				);

			if (!string.IsNullOrWhiteSpace(Text))
			{
				var size = g.MeasureString(Text, TextFont);

				// Width / 2 and Height / 2 are integer divisions. For example, Width 200 and
				// Height 25 centre the text at X + 100, Y + 12.
				float x = X + Width / 2 - (size.Width / 2);
				float y = Y + Height / 2 - (size.Height / 2);

				g.DrawString(Text, TextFont, TextBrush, x, y);
			}
		}
	}

}
