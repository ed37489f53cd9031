using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Scaling of sizes and images to the screen resolution. Designer sizes are meant for 96 dpi; at a higher
	/// resolution they are multiplied by the ratio of the screen's dpi to 96.
	/// </summary>
	public static class Control2
	{
		static SizeF? _autoScaleSize;

		/// <summary>Ratio of the screen's dpi to 96 in each direction; (1, 1) at 96 dpi.</summary>
		public static SizeF AutoScaleSize
		{
			get
			{
				if (_autoScaleSize == null)
				{
					try
					{
						using (var graphics = Graphics.FromHwnd(IntPtr.Zero)) _autoScaleSize = new SizeF(graphics.DpiX / 96f, graphics.DpiY / 96f);
					}
					catch (Exception)
					{
						_autoScaleSize = new SizeF(1f, 1f);
					}
				}
				return _autoScaleSize.Value;
			}
		}

		/// <summary>True when the screen is not at 96 dpi, so sizes must be scaled.</summary>
		public static bool NeedsScaling
		{
			get { return AutoScaleSize.Width != 1f || AutoScaleSize.Height != 1f; }
		}

		public static int ScaleX(this int value)
		{
			return (int)Math.Round(value * AutoScaleSize.Width);
		}

		public static int ScaleY(this int value)
		{
			return (int)Math.Round(value * AutoScaleSize.Height);
		}

		/// <summary>Scales by the smaller of both ratios, so that a square stays square.</summary>
		public static int ScaleProportional(this int value)
		{
			return (int)Math.Round(value * Math.Min(AutoScaleSize.Width, AutoScaleSize.Height));
		}

		/// <summary>A square size of the given edge, scaled to the screen.</summary>
		public static Size GetSize(int edge)
		{
			return GetSize(edge, true);
		}

		/// <summary>A square size of the given edge; scaled to the screen when <paramref name="scale"/> is true.</summary>
		public static Size GetSize(int edge, bool scale)
		{
			return scale ? new Size(ScaleProportional(edge), ScaleProportional(edge)) : new Size(edge, edge);
		}

		/// <summary>The image scaled to the screen. At 96 dpi, and for null, the image itself is returned.</summary>
		public static Bitmap ScaleBitmap(this Image image)
		{
			if (image == null) return null;
			if (!NeedsScaling) return image as Bitmap ?? new Bitmap(image);

			var bitmap = new Bitmap(ScaleProportional(image.Width), ScaleProportional(image.Height));
			using (var graphics = Graphics.FromImage(bitmap))
			{
				graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				graphics.DrawImage(image, new Rectangle(Point.Empty, bitmap.Size));
			}
			return bitmap;
		}
	}
}
