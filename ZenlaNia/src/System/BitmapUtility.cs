using System.Drawing;

namespace System
{
	/// <summary>
	/// Helpers for bitmaps.
	/// </summary>
	public static class BitmapUtility
	{
		#region ClearBorders

		/// <summary>
		/// A copy of the bitmap whose outermost row and column of pixels on each side are transparent (e.g. the frame of a flag image).
		/// </summary>
		public static Bitmap ClearBorders(this Bitmap bitmap)
		{
			if (bitmap == null) throw new ArgumentNullException(nameof(bitmap));

			var result = new Bitmap(bitmap.Width, bitmap.Height, Drawing.Imaging.PixelFormat.Format32bppArgb);
			using (var graphics = Graphics.FromImage(result))
			{
				graphics.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
			}

			var right = bitmap.Width - 1;
			var bottom = bitmap.Height - 1;
			for (var x = 0; x <= right; x++)
			{
				result.SetPixel(x, 0, Color.Transparent);
				result.SetPixel(x, bottom, Color.Transparent);
			}
			for (var y = 0; y <= bottom; y++)
			{
				result.SetPixel(0, y, Color.Transparent);
				result.SetPixel(right, y, Color.Transparent);
			}
			return result;
		}

		#endregion
	}
}
