using System;
using System.Globalization;
using System.Linq;

namespace ZenlaNia.Pdf.Analysis
{
	/// <summary>
	/// A rectangle on a PDF page that an annotation covers. Stored as JSON; older databases held the text form
	/// that <see cref="FromString"/> reads.
	/// </summary>
	public class Quad : IComparable<Quad>
	{
		#region Properties

		/// <summary>
		/// The zero-based page.
		/// </summary>
		public int PageIndex { get; set; }

		public double MinX { get; set; }

		public double MinY { get; set; }

		public double MaxX { get; set; }

		public double MaxY { get; set; }

		/// <summary>
		/// True for a quad that holds other quads of the same annotation (a whole-line rectangle around word rectangles).
		/// </summary>
		public bool IsContainer { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Reads the text form: page index, then the container flag (optional), then either the corners
		/// (MinX, MinY, MaxX, MaxY) or the four points (x1, y1 … x4, y4); parts separated by ';', ',' or blanks, numbers with '.'.
		/// </summary>
		public static Quad FromString(string text)
		{
			if (string.IsNullOrWhiteSpace(text)) throw new FormatException("A quad needs a page index and coordinates.");

			var parts = text.Split(new[] { ';', ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			var quad = new Quad { PageIndex = int.Parse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture) };
			parts.RemoveAt(0);
			if (parts.Count > 0 && bool.TryParse(parts[0], out var isContainer))
			{
				quad.IsContainer = isContainer;
				parts.RemoveAt(0);
			}

			var numbers = parts.Select(part => double.Parse(part, NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
			if (numbers.Length == 4)
			{
				quad.MinX = Math.Min(numbers[0], numbers[2]);
				quad.MaxX = Math.Max(numbers[0], numbers[2]);
				quad.MinY = Math.Min(numbers[1], numbers[3]);
				quad.MaxY = Math.Max(numbers[1], numbers[3]);
			}
			else if (numbers.Length == 8)
			{
				var xs = new[] { numbers[0], numbers[2], numbers[4], numbers[6] };
				var ys = new[] { numbers[1], numbers[3], numbers[5], numbers[7] };
				quad.MinX = xs.Min();
				quad.MaxX = xs.Max();
				quad.MinY = ys.Min();
				quad.MaxY = ys.Max();
			}
			else
			{
				throw new FormatException("A quad needs 4 or 8 coordinates: " + text);
			}
			return quad;
		}

		/// <summary>
		/// True when <paramref name="other"/> lies on the same page and wholly inside this rectangle.
		/// </summary>
		public bool Contains(Quad other) => other != null && other.PageIndex == PageIndex && other.MinX >= MinX && other.MaxX <= MaxX && other.MinY >= MinY && other.MaxY <= MaxY;

		/// <summary>
		/// Orders by page, then from top to bottom, then from left to right.
		/// </summary>
		public int CompareTo(Quad other)
		{
			if (other == null) return 1;
			var result = PageIndex.CompareTo(other.PageIndex);
			if (result == 0) result = other.MaxY.CompareTo(MaxY);
			if (result == 0) result = MinX.CompareTo(other.MinX);
			return result;
		}

		public override string ToString() => string.Join(";", PageIndex.ToString(CultureInfo.InvariantCulture), IsContainer.ToString(),
			MinX.ToString("R", CultureInfo.InvariantCulture), MinY.ToString("R", CultureInfo.InvariantCulture),
			MaxX.ToString("R", CultureInfo.InvariantCulture), MaxY.ToString("R", CultureInfo.InvariantCulture));

		#endregion
	}
}
